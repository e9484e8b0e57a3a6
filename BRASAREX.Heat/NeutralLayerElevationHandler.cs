/*
 * Saves and restores the neutral layer elevation of SetRockTemperaturesTaskOptions.Default under
 * Heat.NeutralLayerDepth, writing and parsing the number with invariant culture so it does not
 * depend on locale.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class NeutralLayerElevationHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Heat.NeutralLayerDepth";
            }
        }

        public string SettingValue()
        {
            return SetRockTemperaturesTaskOptions.Default.NeutralLayerElevation.ToString(
                CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // A missing value leaves the option unchanged; non-numeric text makes double.Parse
            // throw.
            if (settingValue == null)
                return;

            SetRockTemperaturesTaskOptions.Default.NeutralLayerElevation =
                double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
