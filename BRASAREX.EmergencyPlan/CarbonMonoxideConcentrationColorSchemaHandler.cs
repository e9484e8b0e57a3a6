/*
 * Persists the carbon monoxide color-scheme index of the shared GasEmissionGradientOptions.Default
 * instance under a fixed setting key. The index is written as invariant-culture integer text and
 * read back with the same culture, so the text does not depend on regional settings.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class CarbonMonoxideConcentrationColorSchemaHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "RibGasGradient.CarbonMonoxideConcentrationColor"; } }

        public String SettingValue()
        {
            return GasEmissionGradientOptions.Default.CarbonMonoxideConcentrationColorSchema.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            // Null means nothing was stored, so the current index stays. Empty or non-integer text
            // makes Int32.Parse throw.
            if (settingValue == null)
                return;

            GasEmissionGradientOptions.Default.CarbonMonoxideConcentrationColorSchema = Int32.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
