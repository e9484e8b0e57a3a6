/*
 * Maps the use-heaters flag in the shared airflow calculation properties to a named setting string
 * and back.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirflowUseHeatersHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.UseHeaters";
            }
        }


        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.UseHeaters.ToString();
        }

        public void LoadSetting(string settingValue)
        {
            // Null leaves the flag unchanged; other non-boolean text makes bool.Parse throw.
            if (settingValue == null)
            {
                return;
            }
            AirflowCalculationProperties.Default.UseHeaters = bool.Parse(settingValue);
        }
    }
}
