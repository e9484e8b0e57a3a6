/*
 * Supplies the gas-concentration values and colour settings that the shared rib gradient renderer
 * draws. Each member reads the current heat model from HeatModelResults and falls back to a
 * default when there is no model. The per-rib values come from the model's data for that rib at
 * the current time.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class RibGasConcentrationPostRenderTemplate : RibGradientTemplate
    {
        /// <summary>
        /// Upper bound of the colour scale: the model's maximum tolerable concentration divided by
        /// 100, or 100 when no model is loaded.
        /// </summary>
        protected override double MaxGradientValue
        {
            get
            {
                var currentModel = HeatModelResults.CurrentHeatModel;
                if (currentModel == null)
                {
                    return 100;
                }

                return currentModel.MaxTolerableGasConcentration/100;
            }
        }

        /// <summary>
        /// Lower bound of the colour scale: the model's minimum tolerable concentration divided by
        /// 100, or 0 when no model is loaded.
        /// </summary>
        protected override double MinGradientValue
        {
            get
            {
                var currentModel = HeatModelResults.CurrentHeatModel;
                if (currentModel == null)
                {
                    return 0;
                }

                return currentModel.MinTolerableGasConcentration/100;
            }
        }

        protected override int ColorSchema
        {
            get
            {
                var currentModel = HeatModelResults.CurrentHeatModel;
                if (currentModel == null)
                {
                    return 0;
                }

                return currentModel.GasConcentrarionColorSchema;
            }
        }

        /// <summary>
        /// Returns null when there is no model, no data for this rib's Id, or no current time. The
        /// base renderer then adds no stops for the rib.
        /// </summary>
        protected override IList<Single> ValueList(IRib rib)
        {
            var currentModel = HeatModelResults.CurrentHeatModel;
            if (currentModel == null)
            {
                return null;
            }

            // The key is checked first because indexing Data with a missing key would throw.
            if (!currentModel.Data.ContainsKey(rib.Id))
            {
                return null;
            }

            var modelData = currentModel.Data[rib.Id];
            var currentTime = HeatModelResults.CurrentTime;
            if (!currentTime.HasValue)
            {
                return null;
            }

            return modelData.ForTime(currentTime.Value).GasConcentration;
        }

        /// <summary>
        /// Lets the base Render skip drawing unless gas-concentration display is enabled.
        /// </summary>
        protected override Guid GradientModeId
        {
            get { return DisplayGasConcentrationMode.ModeId; }
        }
    }
}
