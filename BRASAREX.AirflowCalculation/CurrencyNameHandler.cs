/*
 * Exposes the airflow currency name as a named setting, reading it from and writing it to the
 * shared AirOptions.Default instance.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class CurrencyNameHandler : ISettingsHandler
    {
        public string SettingName => "Airflow.CurrencyName";

        public string SettingValue()
        {
            return AirOptions.Default.CurrencyName;
        }

        public void LoadSetting(string settingValue)
        {
            // A null value leaves the current currency name untouched, but an empty string is
            // still stored.
            if (settingValue == null)
            {
                return;
            }

            AirOptions.Default.CurrencyName = settingValue;
        }
    }
}
