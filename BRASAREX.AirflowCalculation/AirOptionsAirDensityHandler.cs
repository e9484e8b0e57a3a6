 /*
  * Stores the shared AirOptions.Default air density as a named setting string. The value is
  * written and parsed with the invariant culture, so the saved text does not depend on the user's
  * locale.
  */
 using System;
using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirflowCalculation
{
    class AirOptionsAirDensityHandler : ISettingsHandler
    {
        public string SettingName => "Airflow.AirDensity";

        public string SettingValue()
        {
            return AirOptions.Default.AirDensity.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null or empty input leaves the current density unchanged; text that is not a number
            // makes Double.Parse throw.
            if (!String.IsNullOrEmpty(settingValue))
            {
                AirOptions.Default.AirDensity = Double.Parse(settingValue,
                    CultureInfo.InvariantCulture);
            }

        }
    }
}
