/*
 * Supplies air-distribution values to the shared rib gradient renderer: one Q value per rib for
 * the current model time. The colour range and scheme are read from the current heat model, or
 * take fixed defaults when there is none.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    internal class RibAirDistributionGradientTemplate : RibPostRenderGradientTemplate
    {
        /// <summary>
        /// Without a loaded model the range falls back to -20 to 20 and the scheme to RedBlue.
        /// </summary>
        protected override double MaxGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MaxTolerableAirQ : 20;
            }
        }

        protected override double MinGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MinTolerableAirQ : -20;
            }
        }

        protected override int ColorSchema
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.AirQColorSchema : (int)ColorSchemaEnum.RedBlue;
            }
        }

        /// <summary>
        /// Returns null when there is no model, no data for this rib or no current time, so the
        /// base adds no stops. A one-element list covers the whole rib length, which gives the rib
        /// one colour.
        /// </summary>
        protected override IList<float> ValueList(IRib rib)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null) return null;

            if (!heatModel.Data.ContainsKey(rib.Id)) return null;

            var data = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue) return null;

            var item = data.ForTime(HeatModelResults.CurrentTime.Value);
            return new List<float> { item.Q };
        }

        protected override Guid GradientModeId => DisplayAirDistributionMode.ModeId;
    }
}
