/*
 * Saves and restores the DrawEscapewaysInsideRibs flag of PositionOptions.Default as the "True" or
 * "False" text that Boolean.ToString produces.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class DrawEscapewaysInsideHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "Position.DrawEscapewaysInside"; } }

        public String SettingValue()
        {
            return PositionOptions.Default.DrawEscapewaysInsideRibs.ToString();
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            // Null and empty text both leave the flag as it is.
            if (settingValue == null)
                return;

            if (!String.IsNullOrEmpty(settingValue))
            {
                // This is an exact, case-sensitive match against the form Boolean.ToString writes,
                // so any other text, such as "true" or "False", sets the flag to false.
                PositionOptions.Default.DrawEscapewaysInsideRibs = settingValue == "True";
            }
        }
    }
}
