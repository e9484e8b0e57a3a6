/*
 * Saves and restores the DrawTransparentSmoke flag of PositionOptions.Default as Boolean.ToString
 * text, and leaves the flag unchanged on null or empty input.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class DrawTransparentSmokeHandler : ISettingsHandler
    {
        public String SettingName { get { return "Position.DrawTransparentSmoke"; } }

        public String SettingValue()
        {
            return PositionOptions.Default.DrawTransparentSmoke.ToString();
        }

        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            if (!String.IsNullOrEmpty(settingValue))
            {
                // Only the exact text "True" turns the flag on; any other non-empty text turns it
                // off.
                PositionOptions.Default.DrawTransparentSmoke = settingValue == "True";
            }
        }
    }
}
