/*
 * Supplies the base gradient template with per-point relative humidity for the selected time, plus
 * scale bounds and a colour schema from the current heat model. Each member reads
 * HeatModelResults.CurrentHeatModel afresh, so limits and values follow whichever model is
 * current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Colours airways by relative humidity, computed point by point from absolute humidity and
    /// temperature.
    /// </summary>
    internal class RibHumidityTemplate : RibPostRenderGradientTemplate
    {
        protected override double MaxGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                // Without a model, the range is 0..100.
                return heatModel != null ? heatModel.MaxTolerableHumidity : 100;
            }
        }

        protected override double MinGradientValue
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                return heatModel != null ? heatModel.MinTolerableHumidity : 0;
            }
        }

        protected override int ColorSchema
        {
            get
            {
                var heatModel = HeatModelResults.CurrentHeatModel;
                // RedWhiteBlue is the fallback schema when no model is loaded.
                return heatModel != null ? heatModel.HumidityColorSchema : (int)ColorSchemaEnum.RedWhiteBlue;
            }
        }

        protected override IList<float> ValueList(IRib rib)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            // A null return leaves this airway uncoloured; the same holds for missing airway data
            // or no selected time.
            if (heatModel == null) return null;

            if (!heatModel.Data.ContainsKey(rib.Id)) return null;

            var data = heatModel.Data[rib.Id];
            if (!HeatModelResults.CurrentTime.HasValue) return null;

            var item = data.ForTime(HeatModelResults.CurrentTime.Value);

            // Unlike the felt temperature template, mismatched or missing lists give no colouring
            // at all.
            if (item.Temperature == null ||
                item.AbsoluteHumidity == null ||
                item.Temperature.Count != item.AbsoluteHumidity.Count)
                return null;

            var itemCount = item.Temperature.Count;
            var result = new List<float>();

            // Lists are paired by index, giving one value per temperature point, in the same order
            // along the airway.
            for (var i = 0; i < itemCount; ++i)
            {
                var relHumidity = HeatPhysicsHelper.RelativeHumidity(item.AbsoluteHumidity[i], item.Temperature[i]);
                // Convert.ToSingle narrows the computed humidity to float for the gradient list.
                result.Add(Convert.ToSingle(relHumidity));
            }

            return result;
        }

        protected override Guid GradientModeId => DisplayRelativeHumidityMode.ModeId;
    }
}
