/*
 * Persists the lower explosion pressure bound of ExplosionPressureGradientOptions.Default as
 * invariant-culture text under a fixed key.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class MinExplosionPressureHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "ExplosionPressureGradient.MinPressure"; } }

        public String SettingValue()
        {
            // The saved value is whichever stored bound is smaller, so an inverted pair is written
            // back in order.
            return ExplosionPressureGradientOptions.Default.MinPressure.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            // A negative number parses but the setter discards it, keeping the previous minimum.
            // Non-numeric text makes Double.Parse throw.
            ExplosionPressureGradientOptions.Default.MinPressure = Double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
