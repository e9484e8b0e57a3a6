/*
 * Maps the atmosphere temperature in the shared airflow calculation properties to a named setting
 * string, written and parsed with the invariant culture so a value such as "12.5" round-trips on
 * any locale.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirflowAtmosphereTemperatureHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.AtmosphereTemperature";
            }
        }


        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.AtmosphereTemperature.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current value; text that is not a number makes double.Parse throw.
            if (settingValue == null)
            {
                return;
            }
            AirflowCalculationProperties.Default.AtmosphereTemperature = double.Parse(settingValue, global::System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
