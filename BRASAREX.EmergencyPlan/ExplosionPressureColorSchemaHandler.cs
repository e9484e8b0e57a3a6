/*
 * Persists ExplosionPressureGradientOptions.Default.ColorSchema under a fixed key as
 * invariant-culture integer text and parses it back the same way, so the text round-trips on any
 * locale.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class ExplosionPressureColorSchemaHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "ExplosionPressureGradient.Color"; } }

        public String SettingValue()
        {
            return ExplosionPressureGradientOptions.Default.ColorSchema.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            // A null value keeps the current scheme; empty or non-numeric text makes Int32.Parse
            // throw FormatException.
            if (settingValue == null)
                return;

            ExplosionPressureGradientOptions.Default.ColorSchema = Int32.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
