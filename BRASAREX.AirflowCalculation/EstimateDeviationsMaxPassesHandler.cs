/*
 * Maps the maximum pass count of the shared deviation-calculation properties to a named setting
 * string, using the invariant culture for both writing and parsing.
 */
using System;
using System.Globalization;

namespace BRASAREX.AirflowCalculation
{
    using BRASAREX.WelmeRen.Common;

    public class EstimateDeviationsMaxPassesHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "EstimateDeviations.MaxPassesCount";
            }
        }


        public string SettingValue()
        {
            return QDeviationCalculationProperties.Default.MaxPassesCount.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current count; non-integer text throws in Int32.Parse, and a negative
            // number throws from the property setter.
            if (settingValue == null)
            {
                return;
            }
            QDeviationCalculationProperties.Default.MaxPassesCount = Int32.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
