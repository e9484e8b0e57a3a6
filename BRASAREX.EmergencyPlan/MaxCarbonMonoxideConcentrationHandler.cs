/*
 * Persists the upper carbon monoxide concentration bound of GasEmissionGradientOptions.Default as
 * invariant-culture text under a fixed key.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class MaxCarbonMonoxideConcentrationHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "RibGasGradient.MaxCarbonMonoxideConcentration"; } }

        public String SettingValue()
        {
            // The getter returns the larger of the stored pair, so with min 3 and max 2 stored
            // this saves "3".
            return GasEmissionGradientOptions.Default.MaxCarbonMonoxideConcentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            // Writes the raw upper field, so it does not matter whether this handler or the
            // matching minimum handler loads first. Null is skipped, and non-numeric text makes
            // Double.Parse throw.
            GasEmissionGradientOptions.Default.MaxCarbonMonoxideConcentration = Double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
