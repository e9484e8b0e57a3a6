/*
 * Three handlers tie named settings to Boolean flags on the shared TimeMovementOptions.Default
 * instance. SettingValue writes a flag out as text, and LoadSetting parses text back into that
 * same flag. Because the instance is shared, a load changes what later readers of those options
 * see.
 */
namespace BRASAREX.EmergencyPlan
{
    using System.Globalization;

    using BRASAREX.WelmeRen.Common;

    internal class IsManualWorkerSpeedHandler : ISettingsHandler
    {
        public string SettingName => "Brasarex.IsManualWorkerSpeed";
        
        public string SettingValue() => TimeMovementOptions.Default.IsManualWorkerSpeed.ToString(CultureInfo.InvariantCulture);

        public void LoadSetting(string settingValue)
        {
            // A null value leaves the flag as it was, so a missing setting keeps its earlier
            // state.
            if (settingValue is null)
            {
                return;
            }

            // bool.Parse accepts "True" or "False" in any letter case, which includes the text
            // SettingValue produces. Any other text throws FormatException.
            TimeMovementOptions.Default.IsManualWorkerSpeed = bool.Parse(settingValue);
        }
    }
    
    internal class UseInterpolationForRescueGroupsHandler : ISettingsHandler
    {
        public string SettingName => "Brasarex.UseInterpolationForRescueGroups";
        
        public string SettingValue() => TimeMovementOptions.Default.UseInterpolationForRescueGroups.ToString(CultureInfo.InvariantCulture);

        public void LoadSetting(string settingValue)
        {
            if (settingValue is null)
            {
                return;
            }

            // This follows the same null and parse rules as IsManualWorkerSpeedHandler.
            TimeMovementOptions.Default.UseInterpolationForRescueGroups = bool.Parse(settingValue);
        }
    }

    internal class UseInterpolationForWorkersHandler : ISettingsHandler
    {
        public string SettingName => "Brasarex.UseInterpolationForWorkers";
        
        public string SettingValue() => TimeMovementOptions.Default.UseInterpolationForWorkers.ToString(CultureInfo.InvariantCulture);
        
        public void LoadSetting(string settingValue)
        {
            if (settingValue is null)
            {
                return;
            }

            // This follows the same null and parse rules as IsManualWorkerSpeedHandler.
            TimeMovementOptions.Default.UseInterpolationForWorkers = bool.Parse(settingValue);
        }
    }
}
