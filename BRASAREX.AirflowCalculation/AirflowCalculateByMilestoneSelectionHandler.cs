/*
 * Maps the calculate-by-milestone-selection flag in the shared airflow calculation properties to a
 * named setting string and back.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirflowCalculateByMilestoneSelectionHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.CalculateByMilestoneSelection";
            }
        }

        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.CalculateByMilestoneSelection.ToString();
        }

        public void LoadSetting(string settingValue)
        {
            // Null leaves the flag as is; text other than true or false, in any case, makes
            // bool.Parse throw.
            if (settingValue == null)
            {
                return;
            }
            AirflowCalculationProperties.Default.CalculateByMilestoneSelection = bool.Parse(settingValue);
        }
    }
}
