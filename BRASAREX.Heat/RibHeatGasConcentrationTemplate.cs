/*
 * Supplies gas concentration values along a rib to the shared gradient renderer, taking the list
 * for the current model time directly from the heat model. Range and scheme come from the model,
 * or default to 0 to 100 with RedWhiteBlue when no model is loaded.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    internal class RibHeatGasConcentrationTemplate : RibPostRenderGradientTemplate
    {
        /// <summary>
        /// The model's tolerable bounds are divided by 100 while the sample values are not, so a
        /// bound of 500 becomes 5.
        /// </summary>
        protected override double MaxGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MaxTolerableGasConcentration / 100 : 100;
            }
        }

        protected override double MinGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MinTolerableGasConcentration / 100 : 0;
            }
        }

        protected override int ColorSchema
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.GasConcentrarionColorSchema : (int)ColorSchemaEnum.RedWhiteBlue;
            }
        }

        protected override IList<float> ValueList(IRib rib)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null) return null;

            if (!heatModel.Data.ContainsKey(rib.Id)) return null;

            var data = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue) return null;

            return data.ForTime(HeatModelResults.CurrentTime.Value).GasConcentration;
        }

        /// <summary>
        /// Unlike the computed members, this value is captured once, when the template is created.
        /// </summary>
        protected override Guid GradientModeId { get; } = DisplayGasConcentrationMode.ModeId;
    }
}
