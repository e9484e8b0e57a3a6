/*
 * Links the setting key "WaterFlow.CalculationMethod" to the shared
 * WaterFlowCalculationProperties.Default store. SettingValue reads the stored string, and
 * LoadSetting writes one back.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowCalculationMethodHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "WaterFlow.CalculationMethod"; }
        }

        public string SettingValue()
        {
            return WaterFlowCalculationProperties.Default.CalculationMethod;
        }

        public void LoadSetting(string settingValue)
        {
            // A null value keeps the current method, so a setting that is absent cannot blank it
            // out.
            if (settingValue == null)
                return;

            WaterFlowCalculationProperties.Default.CalculationMethod = settingValue;
        }
    }
}
