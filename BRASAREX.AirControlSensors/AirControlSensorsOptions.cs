/*
 * Gives typed access to this module's settings through one shared instance, which forwards each
 * call to whatever IOptions service the container holds. When no such service is registered, reads
 * return null and writes and saves do nothing. The properties then fall back to their defaults.
 * Keys are prefixed with the module name so they stay apart from other modules' settings in the
 * same store.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.AirControlSensors
{
    internal class AirControlSensorsOptions : IOptions
    {
        public static readonly AirControlSensorsOptions Default = new AirControlSensorsOptions();

        private AirControlSensorsOptions()
        {
        }

        public string LoadOption(string optionName)
        {
            if (optionName == null)
                throw new ArgumentNullException("optionName");

            // TryGet returns null rather than throwing when nothing is bound, which is why every
            // caller here checks for null.
            var optionsManager = IoC.Default.TryGet<IOptions>();
            return optionsManager == null ? null : optionsManager.LoadOption(optionName);
        }

        public void SetOption(string optionName, string optionValue)
        {
            if (optionName == null)
                throw new ArgumentNullException("optionName");

            var optionsManager = IoC.Default.TryGet<IOptions>();
            if (optionsManager != null)
            {
                optionsManager.SetOption(optionName, optionValue);
            }
        }

        public void Save()
        {
            var optionsManager = IoC.Default.TryGet<IOptions>();
            if (optionsManager != null)
            {
                optionsManager.Save();
            }
        }

        #region Свойства опций

        public string DbConnectionString
        {
            // A missing setting yields an empty string, never null.
            get { return LoadOption("AirControlSensors.DbConnectionString") ?? ""; }
            set { SetOption("AirControlSensors.DbConnectionString", value); }
        }

        public double RefreshInterval
        {
            get
            {
                // The value is stored and parsed with the invariant culture, so "2.5" always means
                // 2.5 whatever the machine locale. A missing or empty value gives 60. Text that is
                // not a number makes double.Parse throw FormatException.
                var value = LoadOption("AirControlSensors.RefreshInterval");

                if (!string.IsNullOrEmpty(value))
                    return double.Parse(value, CultureInfo.InvariantCulture);

                return 60;
            }
            set { SetOption("AirControlSensors.RefreshInterval", value.ToString(CultureInfo.InvariantCulture)); }
        }

        #endregion
    }
}
