/*
 * Supplies apparent air temperatures along a rib to the shared gradient renderer. Each temperature
 * sample for the current model time is combined with its absolute humidity and the rib's air
 * velocity. Range and scheme come from the current model, or default to 0 to 100 with
 * RedWhiteBlue.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    internal class RibApparentTGradientTemplate : RibPostRenderGradientTemplate
    {
        protected override double MaxGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MaxTolerableAirT : 100;
            }
        }

        protected override double MinGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MinTolerableAirT : 0;
            }
        }

        protected override int ColorSchema
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.AirTColorSchema : (int)ColorSchemaEnum.RedWhiteBlue;
            }
        }

        /// <summary>
        /// Returns null when there is no model, no data for this rib or no current time.
        /// </summary>
        protected override IList<float> ValueList(IRib rib)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null) return null;

            if (!heatModel.Data.ContainsKey(rib.Id)) return null;

            var data = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue) return null;

            var item = data.ForTime(HeatModelResults.CurrentTime.Value);
            var ts = item.Temperature;
            var hs = item.AbsoluteHumidity;

            // Humidity can only be paired with temperature index by index, so when the counts
            // differ the raw temperatures are returned instead.
            if (ts.Count != hs.Count)
            {
                return ts;
            }

            var result = new List<float>();
            // One velocity per rib, applied to every sample.
            var v = RibProperties.TgdAirVelocity(rib);
            for (var i = 0; i < ts.Count; ++i)
            {
                // Absolute humidity is first turned into relative humidity at the same
                // temperature, then passed with temperature and velocity to the
                // apparent-temperature formula.
                result.Add((float)HeatPhysicsHelper.ApparentTemperature(ts[i], HeatPhysicsHelper.RelativeHumidity(hs[i], ts[i]), v));
            }

            return result;
        }

        protected override Guid GradientModeId => DisplayApparentAirTMode.ModeId;
    }
}
