/*
 * Persists the upper explosion pressure bound of ExplosionPressureGradientOptions.Default as
 * invariant-culture text under a fixed key.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace

namespace BRASAREX.EmergencyPlan
{
    internal class MaxExplosionPressureHandler : ISettingsHandler
    {
        /// <summary>
        /// Название настройки
        /// </summary>
        public String SettingName { get { return "ExplosionPressureGradient.MaxPressure"; } }

        public String SettingValue()
        {
            // The saved value is whichever stored bound is larger, not necessarily the last one
            // written here.
            return ExplosionPressureGradientOptions.Default.MaxPressure.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Загружает настройки
        /// </summary>
        /// <param name="settingValue"></param>
        public void LoadSetting(String settingValue)
        {
            if (settingValue == null)
                return;

            // A negative number parses fine but the setter discards it, keeping the previous
            // maximum. Non-numeric text makes Double.Parse throw.
            ExplosionPressureGradientOptions.Default.MaxPressure = Double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
