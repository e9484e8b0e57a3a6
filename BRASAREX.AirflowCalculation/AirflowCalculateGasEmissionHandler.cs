/*
 * Maps the gas-emission calculation flag in the shared airflow calculation properties to a named
 * setting string and back.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirflowCalculateGasEmissionHandler: ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.CalculateGasEmission";
            }
        }

        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.CalculateGasEmission.ToString();
        }

        public void LoadSetting(string settingValue)
        {
            // A null value is ignored; anything bool.Parse cannot read as true or false throws
            // FormatException.
            if (settingValue == null)
            {
                return;
            }
            AirflowCalculationProperties.Default.CalculateGasEmission = bool.Parse(settingValue);
        }
    }
}
