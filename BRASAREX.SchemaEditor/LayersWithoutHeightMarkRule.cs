/*
 * A recommendation check that lists visible layers whose elevation is zero. ParentRuleType places
 * it under LayersNotUsedRule. SetupPendingErrorName sets a generic message first. A run that finds
 * layers then sets a count, which rewrites ErrorText with that number. Each reported item opens
 * the properties dialog of its layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    public sealed class LayersWithoutHeightMarkRule : SchemeBuildingRule
    {
        private int _layersWithoutHeightMarkCount;

        /// <summary>
        /// The setter rebuilds ErrorText on every assignment. The Russian text uses the singular
        /// form only for a count of exactly 1, while the English text does not change with the
        /// count.
        /// </summary>
        private int LayersWithoutHeightMarkCount
        {
            get => _layersWithoutHeightMarkCount;

            set
            {
                SetProperty(ref _layersWithoutHeightMarkCount, value);
                var layerStr = _layersWithoutHeightMarkCount == 1 ? "слоя" : "слоев";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"({_layersWithoutHeightMarkCount}) layers are not set elevations"
                    : $"У ({_layersWithoutHeightMarkCount}) {layerStr} не заданы высотные отметки";
            }
        }

        public LayersWithoutHeightMarkRule()
        {
            CheckupType = CheckupType.Recommendation;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? "Setting elevation to layers simplifies circuit design. When constructing workings, the elevation of the layer is automatically assigned to the nodes."
                : "Задание высотной отметки слоям упрощает разработку схемы. При построении выработок высотная отметка слоя автоматически присваивается узлам.";
            ParentRuleType = nameof(LayersNotUsedRule);
        }

        /// <summary>
        /// Gives the count-free message; VerifyInternalAsync replaces it with a counted one when it
        /// finds layers.
        /// </summary>
        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "Layer are not set elevations"
                : "У слоя не заданы высотные отметки";
        }

        protected override async Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // The test Math.Abs(Elevation) < Double.Epsilon matches only an exact zero or a
            // subnormal value. An elevation of 0.001 counts as set. Hidden layers are never
            // reported.
            var layers = IoC.Scene.Layers.Where(l => l.IsVisibleOnSchema).Where(l => Math.Abs(l.Elevation) < Double.Epsilon).ToArray();
            if (!layers.Any()) return null;

            // The count is assigned before the items are built, so ErrorText already holds the
            // number when the Verifications is returned.
            LayersWithoutHeightMarkCount = layers.Length;
            var errors = new List<VerificationItem>();
            foreach (var layer in layers)
            {
                // The lambda captures this iteration's layer, so each item's action sends the
                // message for its own layer Id.
                var error = new VerificationItem(layer.DisplayName, null, layer.Id, () => IoC.MessageMediator.Send(new ShowLayerEditPropertiesDialogMessage(layer.Id)));
                errors.Add(error);
            }

            return new Verifications(errors.ToArray());
        }
    }
}
