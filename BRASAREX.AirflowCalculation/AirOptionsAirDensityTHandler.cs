/*
 * Stores the shared AirOptions.Default air density temperature as a named setting string, written
 * and parsed with the invariant culture so the text does not depend on locale.
 */
using System;
using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirOptionsAirDensityTHandler : ISettingsHandler
    {
        public string SettingName => "Airflow.AirDensityT";

        public string SettingValue()
        {
            return AirOptions.Default.AirDensityTemperature.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null or empty input keeps the current temperature; non-numeric text makes
            // Double.Parse throw.
            if (!String.IsNullOrEmpty(settingValue))
            {
                AirOptions.Default.AirDensityTemperature = Double.Parse(settingValue,
                    CultureInfo.InvariantCulture);
            }
        }
    }
}
