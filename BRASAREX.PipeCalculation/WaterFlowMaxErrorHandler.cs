/*
 * Connects the key "WaterFlow.MaxError" to the MaxError double in
 * WaterFlowCalculationProperties.Default. Values are formatted and parsed with the invariant
 * culture, so saved text loads back the same way.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowMaxErrorHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "WaterFlow.MaxError"; }
        }

        public string SettingValue()
        {
            return WaterFlowCalculationProperties.Default.MaxError.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Skips null so that a missing entry keeps the current tolerance.
            if (settingValue == null)
                return;

            // Parse throws on bad text before anything is assigned, so the earlier MaxError stays
            // in place.
            WaterFlowCalculationProperties.Default.MaxError = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
