/*
 * Saves and restores the visible-nodes-only flag of NodeTemperatureDistributionOptions.Default
 * under NodeTDistribution.UseVisibleNodesOnly, writing it as True or False.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class UseVisibleNodesOnlySaveHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "NodeTDistribution.UseVisibleNodesOnly";
            }
        }

        public string SettingValue()
        {
            return
                NodeTemperatureDistributionOptions.Default.UseVisibleNodesOnly.ToString(
                    CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current flag; bool.Parse accepts either letter case and throws on
            // other text, and the new value affects only tasks created afterwards.
            if (settingValue == null)
                return;

            NodeTemperatureDistributionOptions.Default.UseVisibleNodesOnly = bool.Parse(settingValue);
        }
    }
}
