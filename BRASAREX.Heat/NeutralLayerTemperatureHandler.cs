/*
 * Persists the neutral layer temperature of the shared default options under a fixed setting name,
 * writing and parsing it with the invariant culture so a value such as 5.5 round-trips in any
 * locale.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class NeutralLayerTemperatureHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "Heat.NeutralLayerTemperature"; }
        }

        public string SettingValue()
        {
            return SetRockTemperaturesTaskOptions.Default.NeutralLayerTemperature.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(String settingValue)
        {
            // A missing setting leaves the current value untouched; a malformed string makes
            // Double.Parse throw.
            if (settingValue == null)
                return;

            SetRockTemperaturesTaskOptions.Default.NeutralLayerTemperature = Double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
