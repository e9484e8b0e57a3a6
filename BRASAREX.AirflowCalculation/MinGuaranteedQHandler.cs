/*
 * Saves and restores the lower guaranteed air quantity under a fixed setting name, formatted and
 * parsed with the invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class MinGuaranteedQHandler : ISettingsHandler
    {
        public string SettingName { get { return "RibAirGradient.MinGuaranteedQ"; } }

        public string SettingValue()
        {
            return RibAirGradientOptions.Default.MinGuaranteedQ.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // A null value keeps the current minimum. Invalid text makes double.Parse throw.
            if (settingValue == null)
                return;

            RibAirGradientOptions.Default.MinGuaranteedQ = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
