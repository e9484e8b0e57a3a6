/*
 * Maps the recirculation-checking flag in the shared airflow calculation properties to a named
 * setting string and back.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirflowCheckingRecirculationHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.CheckingRecirculation";
            }
        }


        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.CheckingRecirculation.ToString();
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the stored flag; only true or false text, in any letter case, parses
            // without throwing.
            if (settingValue == null)
            {
                return;
            }
            AirflowCalculationProperties.Default.CheckingRecirculation = bool.Parse(settingValue);
        }
    }
}
