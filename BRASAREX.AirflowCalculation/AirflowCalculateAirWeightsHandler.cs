/*
 * Maps the calculate-air-weights flag in the shared airflow calculation properties to a named
 * setting string, written as "True" or "False".
 */
using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirflowCalculateAirWeightsHandler: ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.CalculateAirWeights";
            }
        }

        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.CalculateAirWeights.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current flag; bool.Parse accepts only true or false text, in any
            // letter case, and throws otherwise.
            if (settingValue == null)
            {
                return;
            }

            AirflowCalculationProperties.Default.CalculateAirWeights = bool.Parse(settingValue);
        }
    }
}
