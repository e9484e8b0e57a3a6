/*
 * Saves and restores the relaxation pass count of NodeTemperatureDistributionOptions.Default under
 * NodeTDistribution.NodeTIterationCount, using invariant-culture integer text.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class NodeTIterationCountSaveHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "NodeTDistribution.NodeTIterationCount";
            }
        }

        public string SettingValue()
        {
            return NodeTemperatureDistributionOptions.Default.NodeTIterationCount.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current count. There is no range check here, and a task copies the
            // count straight into its field rather than through the IterationCount setter, which
            // rejects negatives.
            if (settingValue == null)
                return;

            NodeTemperatureDistributionOptions.Default.NodeTIterationCount =
                int.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
