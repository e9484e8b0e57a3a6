/*
 * Persists the shared option that limits the rock temperature task to visible ribs, under a fixed
 * setting name. The value is written as True or False with the invariant culture; a null value
 * leaves the option unchanged, while unparsable text makes Boolean.Parse throw.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class UseVisibleRibsOnlyHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "Heat.UseVisibleRibsOnlyForWallT"; }
        }

        public string SettingValue()
        {
            return SetRockTemperaturesTaskOptions.Default.UseVisibleRibsOnly.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            SetRockTemperaturesTaskOptions.Default.UseVisibleRibsOnly = Boolean.Parse(settingValue);
        }
    }
}
