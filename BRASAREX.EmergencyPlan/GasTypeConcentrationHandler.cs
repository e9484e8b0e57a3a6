/*
 * Persists the selected gas of GasEmissionGradientOptions.Default as the enum's integer value and
 * restores it with Enum.Parse.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class GasTypeConcentrationHandler : ISettingsHandler
    {
        /// <inheritdoc />
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "RibGasGradient.GasTypeConcentration"; } }

        public String SettingValue()
        {
            // Written as the number rather than the member name.
            return ((Int32) (GasEmissionGradientOptions.Default.GasType)).ToString();
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            // Enum.Parse accepts either a number or a member name. Empty text or an unknown name
            // throws ArgumentException, while a number with no matching member is still accepted.
            GasEmissionGradientOptions.Default.GasType = (GasEmissionTypes) Enum.Parse(typeof (GasEmissionTypes), settingValue);
        }
    }
}
