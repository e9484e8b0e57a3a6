/*
 * Persists the lower carbon monoxide concentration bound of GasEmissionGradientOptions.Default as
 * invariant-culture text under a fixed key.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class MinCarbonMonoxideConcentrationHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "RibGasGradient.MinCarbonMonoxideConcentration"; } }

        public String SettingValue()
        {
            // The getter returns the smaller of the stored pair, so with min 3 and max 2 stored
            // this saves "2".
            return GasEmissionGradientOptions.Default.MinCarbonMonoxideConcentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            // Writes the raw lower field, so it does not matter which of the min and max handlers
            // runs first. Null is skipped, and non-numeric text makes Double.Parse throw.
            GasEmissionGradientOptions.Default.MinCarbonMonoxideConcentration = Double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
