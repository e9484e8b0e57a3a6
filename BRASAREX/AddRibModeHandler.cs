/*
 * Persists the rib-adding mode under the key Schema.AddRibMode by writing the AddRibModes value as
 * an invariant-culture integer and reading it back into RibOptions.Default.
 */
using BRASAREX.WelmeRen.Common;
using System.Globalization;

namespace BRASAREX
{
    internal class AddRibModeHandler : ISettingsHandler
    {
        public string SettingName => "Schema.AddRibMode";

        public string SettingValue()
        {
            return ((int)RibOptions.Default.AddRibMode).ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            if (settingValue == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(settingValue))
            {
                // An empty string leaves the current mode unchanged, and text that is not an
                // integer makes int.Parse throw. Any integer is cast, even one that matches no
                // AddRibModes member.
                RibOptions.Default.AddRibMode = (AddRibModes)int.Parse(settingValue, CultureInfo.InvariantCulture);
            }
        }
    }
}
