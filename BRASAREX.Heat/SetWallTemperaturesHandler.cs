/*
 * Persists the shared option that decides whether rock temperatures are also written to node
 * walls, under a fixed setting name. Boolean.Parse reads the "True" or "False" text that
 * SettingValue produces, ignoring case, and a null value leaves the option unchanged.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class SetWallTemperaturesHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "Heat.SetWallT"; }
        }

        public string SettingValue()
        {
            return SetRockTemperaturesTaskOptions.Default.SetWallTemperatures.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            SetRockTemperaturesTaskOptions.Default.SetWallTemperatures = Boolean.Parse(settingValue);
        }
    }
}
