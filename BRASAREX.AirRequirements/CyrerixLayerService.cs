/*
 * Provides a fixed in-memory catalogue of three rock layers, each with a CH4 content and its
 * variation coefficient, looked up by Guid. The single Default instance is built by the static
 * initializer. Display names therefore follow IoC.LanguageIsEnglish as it stands at that moment
 * and do not change afterwards.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{

    class CyrerixLayer
    {

        public Guid Id { get; set; }

        public string DisplayName { get; set; }

        public double CH4Content { get; set; }

        public double CH4ContentVariationK { get; set; }
    }

    class CyrerixLayerService
    {

        private Dictionary<Guid, CyrerixLayer> _layers = new Dictionary<Guid, CyrerixLayer>();

        /// <summary>
        /// Dictionary.Add throws on a repeated Id, so every entry added here needs a distinct Guid.
        /// </summary>
        private CyrerixLayerService()
        {
            List<CyrerixLayer> initial = new List<CyrerixLayer>();
            initial.Add(new CyrerixLayer() { Id = new Guid("f9d7df02-f999-4be8-b15e-b022e2f0f644"), DisplayName = IoC.LanguageIsEnglish ? "Layer I" : "Горизонт I", CH4Content = 0.10, CH4ContentVariationK = 1.35 });
            initial.Add(new CyrerixLayer() { Id = new Guid("ebddcf8e-50ac-45ed-afbb-d1951c10bec4"), DisplayName = IoC.LanguageIsEnglish ? "Layer II" : "Горизонт II", CH4Content = 0.10, CH4ContentVariationK = 1.57 });
            initial.Add(new CyrerixLayer() { Id = new Guid("3e9917da-276b-448a-aa60-241ef11dba40"), DisplayName = IoC.LanguageIsEnglish ? "Layer III" : "Горизонт III", CH4Content = 0.20, CH4ContentVariationK = 1.72 });
            foreach (var layer in initial)
            {
                _layers.Add(layer.Id, layer);
            }
        }

        public static CyrerixLayerService Default { get; private set; } = new CyrerixLayerService();

        public IEnumerable<CyrerixLayer> Layers => _layers.Values;

        /// <summary>
        /// Returns null rather than throwing for an unknown Id, so callers must check the result.
        /// </summary>
        public CyrerixLayer Layer(Guid layerId)
        {
            if (_layers.ContainsKey(layerId))
            {
                return _layers[layerId];
            }
            return null;
        }
    }
}
