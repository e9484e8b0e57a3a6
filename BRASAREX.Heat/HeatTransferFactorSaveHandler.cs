/*
 * Saves and restores the heat transfer factor of NodeTemperatureDistributionOptions.Default under
 * NodeTDistribution.HeatFactor, writing and parsing it with invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatTransferFactorSaveHandler : ISettingsHandler
    {
        public string SettingName
        {
            get
            {
                return "NodeTDistribution.HeatFactor";
            }
        }

        public string SettingValue()
        {
            return NodeTemperatureDistributionOptions.Default.HeatTransferFactor.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            // Null keeps the current factor. The value is not range-checked here, and a task
            // copies it straight into its field rather than through the DefaultHeatFactor setter.
            if (settingValue == null)
                return;

            NodeTemperatureDistributionOptions.Default.HeatTransferFactor =
                double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
