/*
 * Saves and restores the per-node rib delta correction pass count of
 * NodeTemperatureDistributionOptions.Default under NodeTDistribution.RibDeltaTIterationCount,
 * using invariant-culture integer text.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class RibDeltaTIterationCountSaveHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "NodeTDistribution.RibDeltaTIterationCount";
            }
        }

        public string SettingValue()
        {
            return
                NodeTemperatureDistributionOptions.Default.RibDeltaTIterationCount.ToString(
                    CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current count; non-integer text makes int.Parse throw, and zero or
            // negative counts make the correction step do nothing.
            if (settingValue == null)
                return;

            NodeTemperatureDistributionOptions.Default.RibDeltaTIterationCount =
                int.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
