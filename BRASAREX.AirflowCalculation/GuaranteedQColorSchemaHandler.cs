/*
 * Saves and restores the guaranteed-air colour scheme index under a fixed setting name, as an
 * integer written and read with the invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class GuaranteedQColorSchemaHandler : ISettingsHandler
    {
        public string SettingName { get { return "RibAirGradient.GuaranteedQColor"; } }

        public string SettingValue()
        {
            return RibAirGradientOptions.Default.GuaranteedQColorSchema.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // A null value leaves the current scheme unchanged. Non-numeric text makes int.Parse
            // throw.
            if (settingValue == null)
                return;

            RibAirGradientOptions.Default.GuaranteedQColorSchema = int.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
