/*
 * Persists the hydrogen color-scheme index of GasEmissionGradientOptions.Default under a fixed key
 * as invariant-culture integer text. It is parsed back with the same culture, so the text
 * round-trips on any locale.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class HydrogenConcentrationColorSchemaHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "RibGasGradient.HydrogenConcentrationColor"; } }

        public String SettingValue()
        {
            return GasEmissionGradientOptions.Default.HydrogenConcentrationColorSchema.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            // Null keeps the current index; empty or non-integer text makes Int32.Parse throw
            // FormatException.
            if (settingValue == null)
                return;

            GasEmissionGradientOptions.Default.HydrogenConcentrationColorSchema = Int32.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
