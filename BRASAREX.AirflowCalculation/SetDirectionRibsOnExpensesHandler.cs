/*
 * Exposes the SetDirectionRibsOnExpenses flag of the shared AirflowCalculationProperties.Default
 * as a named setting, turning it into text with bool.ToString and back with bool.Parse.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class SetDirectionRibsOnExpensesHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "Airflow.SetDirectionRibsOnExpenses";
            }
        }


        public string SettingValue()
        {
            return AirflowCalculationProperties.Default.SetDirectionRibsOnExpenses.ToString();
        }

        public void LoadSetting(string settingValue)
        {
            // A null value leaves the property as it is.
            if (settingValue == null)
            {
                return;
            }
            // Text other than "True" or "False" (case-insensitive) throws FormatException and
            // leaves the flag unchanged.
            AirflowCalculationProperties.Default.SetDirectionRibsOnExpenses = bool.Parse(settingValue);
        }
    }
}
