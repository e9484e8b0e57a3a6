/*
 * Saves and restores the geothermal height step of SetRockTemperaturesTaskOptions.Default under
 * Heat.GeothermalHeightStep, writing and parsing the number with invariant culture so the text
 * does not depend on locale.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class GeothermalHeightStepHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Heat.GeothermalHeightStep";
            }
        }

        public string SettingValue()
        {
            return SetRockTemperaturesTaskOptions.Default.GeothermalHeightStep.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // A missing value leaves the option unchanged; non-numeric text makes double.Parse
            // throw.
            if (settingValue == null)
                return;

            SetRockTemperaturesTaskOptions.Default.GeothermalHeightStep =
                double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
