/*
 * Persists the upper hydrogen concentration bound of GasEmissionGradientOptions.Default as
 * invariant-culture text, so the decimal point survives any locale.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class MaxHydrogenConcentrationHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "RibGasGradient.MaxHydrogenConcentration"; } }

        public String SettingValue()
        {
            // Saves the larger of the stored hydrogen bounds, so an inverted pair is written back
            // in order.
            return GasEmissionGradientOptions.Default.MaxHydrogenConcentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            // Sets the raw field, leaving ordering to the getters, so load order with the minimum
            // handler is irrelevant. Null is skipped, and malformed text throws.
            GasEmissionGradientOptions.Default.MaxHydrogenConcentration = Double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
