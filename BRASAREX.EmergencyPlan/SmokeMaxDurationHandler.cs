/*
 * Saves and restores PositionOptions.Default.SmokeDistributionMaxDuration as an invariant-culture
 * integer string under a fixed key.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal  class SmokeMaxDurationHandler : ISettingsHandler
    {
        public String SettingName { get { return "Position.SmokeDistributionMaxDuration"; } }

        public String SettingValue()
        {
            return PositionOptions.Default.SmokeDistributionMaxDuration.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(String settingValue)
        {
            // Null and empty input both keep the current duration. Text that is not a whole
            // number, such as "1.5", makes Int32.Parse throw.
            if (settingValue == null)
                return;

            if (!String.IsNullOrEmpty(settingValue))
            {
                PositionOptions.Default.SmokeDistributionMaxDuration = Int32.Parse(settingValue, CultureInfo.InvariantCulture);
            }
        }
    }
}
