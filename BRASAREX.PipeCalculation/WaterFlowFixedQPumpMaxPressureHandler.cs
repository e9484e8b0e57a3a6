/*
 * Saves and restores the double under "WaterFlow.FixedQPumpMaxPressure" in
 * WaterFlowCalculationProperties.Default, converting it to and from culture-independent text.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowFixedQPumpMaxPressureHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "WaterFlow.FixedQPumpMaxPressure"; }
        }

        public string SettingValue()
        {
            // Formatting with the invariant culture matches the parse in LoadSetting, so the saved
            // text reads back to the same number.
            return WaterFlowCalculationProperties.Default.FixedQPumpMaxPressure.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // A null input returns at once, and the configured maximum pressure does not change.
            if (settingValue == null)
                return;

            WaterFlowCalculationProperties.Default.FixedQPumpMaxPressure = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
