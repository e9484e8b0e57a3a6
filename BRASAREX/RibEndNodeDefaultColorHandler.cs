/*
 * Persists the default color of rib end nodes under the key Schema.RibEndNodeDefaultColor as its
 * ARGB integer in invariant culture, and restores the color from that integer.
 */
using BRASAREX.WelmeRen.Common;
using System.Globalization;

namespace BRASAREX
{
    internal class RibEndNodeDefaultColorHandler : ISettingsHandler
    {
        public string SettingName => "Schema.RibEndNodeDefaultColor";

        public string SettingValue()
        {
            return RibEndNodeOptions.Default.DefaultColor
                .ToArgb().ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            if (settingValue == null)
            {
                return;
            }

            // An empty string leaves the color unchanged, and text that is not an integer makes
            // int.Parse throw.
            if (!string.IsNullOrEmpty(settingValue))
            {
                RibEndNodeOptions.Default.DefaultColor
                    = int.Parse(settingValue, CultureInfo.InvariantCulture)
                    .FromArgb();
            }
        }
    }
}
