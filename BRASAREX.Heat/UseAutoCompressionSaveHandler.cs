/*
 * Saves and restores the auto compression flag of NodeTemperatureDistributionOptions.Default under
 * NodeTDistribution.UseAutoCompression; the flag is written as True or False.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class UseAutoCompressionSaveHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "NodeTDistribution.UseAutoCompression";
            }
        }

        public string SettingValue()
        {
            return
                NodeTemperatureDistributionOptions.Default.UseAutoCompression.ToString(
                    CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current flag; bool.Parse accepts either letter case and throws on any
            // other text.
            if (settingValue == null)
                return;

            NodeTemperatureDistributionOptions.Default.UseAutoCompression = bool.Parse(settingValue);
        }
    }
}
