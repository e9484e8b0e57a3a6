/*
 * Moves "WaterFlow.FixedQPumpDelta" between the stored setting text and the double in
 * WaterFlowCalculationProperties.Default, using the invariant culture in both directions.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowFixedQPumpDeltaHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "WaterFlow.FixedQPumpDelta"; }
        }

        public string SettingValue()
        {
            return WaterFlowCalculationProperties.Default.FixedQPumpDelta.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null means no stored value, and the current delta is left as it is.
            if (settingValue == null)
                return;

            // double.Parse throws on malformed or out-of-range text, so the property is set only
            // when the parse succeeds.
            WaterFlowCalculationProperties.Default.FixedQPumpDelta = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
