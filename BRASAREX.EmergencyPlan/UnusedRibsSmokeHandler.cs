/*
 * Saves and restores the DistributeSmokeViaUnusedRibs flag of PositionOptions.Default in the
 * "True"/"False" form that Boolean.ToString writes.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class UnusedRibsSmokeHandler : ISettingsHandler
    {
        public String SettingName { get { return "Position.DistributeSmokeViaUnusedRibs"; } }

        public String SettingValue()
        {
            return PositionOptions.Default.DistributeSmokeViaUnusedRibs.ToString();
        }

        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            if (!String.IsNullOrEmpty(settingValue))
            {
                // Null or empty input keeps the flag. Only the exact, case-sensitive "True"
                // enables it, and any other text disables it.
                PositionOptions.Default.DistributeSmokeViaUnusedRibs = settingValue == "True";
            }
        }
    }
}
