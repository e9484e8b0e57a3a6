/*
 * Maps the key "WaterFlow.ContourFlowMethodFactorStep" to a double on
 * WaterFlowCalculationProperties.Default, turning it into text for saving and parsing it back when
 * loading.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowContourFlowMethodFactorStepHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "WaterFlow.ContourFlowMethodFactorStep"; }
        }

        public string SettingValue()
        {
            // The invariant culture writes 0.05 as "0.05" and never as "0,05", so the Parse call
            // in LoadSetting reads it back whatever the machine culture is.
            return WaterFlowCalculationProperties.Default.ContourFlowMethodFactorStep.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            if (settingValue == null)
                return;

            // Text that is not a number makes Parse throw before the assignment, so the old value
            // stays.
            WaterFlowCalculationProperties.Default.ContourFlowMethodFactorStep = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
