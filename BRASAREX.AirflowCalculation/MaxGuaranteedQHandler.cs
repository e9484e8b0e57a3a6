/*
 * Saves and restores the upper guaranteed air quantity under a fixed setting name, formatted and
 * parsed with the invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class MaxGuaranteedQHandler : ISettingsHandler
    {
        public string SettingName { get { return "RibAirGradient.MaxGuaranteedQ"; } }

        public string SettingValue()
        {
            return RibAirGradientOptions.Default.MaxGuaranteedQ.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // A null value keeps the current maximum. Invalid text makes double.Parse throw.
            if (settingValue == null)
                return;

            RibAirGradientOptions.Default.MaxGuaranteedQ = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
