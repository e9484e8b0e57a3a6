/*
 * View model for DXF import settings. It lists every distinct layer name used by entities in the
 * document's entity sections, lets the user untick layers and edit the node merge distance, and
 * passes both to the converter only when ApplySettings is called. Until then the converter keeps
 * its own values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Настройки импорта DXF: импортируемые слои документа и дистанция объединения узлов.
    /// </summary>
    internal class DxfSchemaProviderVM : NotifyObject
    {
        private readonly DxfToXmlConverter _converter;
        private double _epsilon;

        public DxfSchemaProviderVM(DxfDocument document, DxfToXmlConverter converter)
        {
            if (document == null)
                throw new ArgumentNullException(nameof(document));
            _converter = converter ?? throw new ArgumentNullException(nameof(converter));
            // The edited distance starts from the converter's current value rather than from a
            // fixed default.
            _epsilon = converter.Epsilon;
            // Only sections whose content is a DxfEntities are read. Distinct uses default string
            // equality, so layer names that differ only in case become separate entries.
            Layers = document.Sections.Select(s => s.Content).OfType<DxfEntities>()
                .SelectMany(e => e.Entities)
                .Select(e => e.Layer)
                .Distinct()
                .Select(name => new DxfLayerVM(name))
                .ToList();
        }

        public IList<DxfLayerVM> Layers { get; }

        public double Epsilon
        {
            get => _epsilon;
            set => SetProperty(ref _epsilon, value);
        }

        /// <summary>
        /// Передать выбранные слои и дистанцию объединения конвертеру.
        /// </summary>
        public void ApplySettings()
        {
            _converter.Epsilon = Epsilon;
            // Every layer is sent either way, so a layer unticked here is removed from the
            // converter even if it had been added before.
            foreach (var layer in Layers)
            {
                if (layer.IsImported)
                    _converter.AddLayer(layer.Name);
                else
                    _converter.RemoveLayer(layer.Name);
            }
        }

        /// <summary>
        /// Слой DXF документа; все слои импортируются, пока их не снимут.
        /// </summary>
        internal class DxfLayerVM : NotifyObject
        {
            private bool _isImported = true;

            public DxfLayerVM(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public bool IsImported
            {
                get => _isImported;
                set => SetProperty(ref _isImported, value);
            }
        }
    }
}
