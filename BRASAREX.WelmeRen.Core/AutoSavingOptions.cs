/*
 * Exposes the auto-save switch and interval as typed properties over string options held by
 * whatever IOptions implementation IoC.Default resolves. Each property reads or writes one fixed
 * option key, and falls back to a built-in default when no value is stored or no options service
 * is registered.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Globalization;
    using Ninject;

    /// <summary>
    /// Represents the options which control the auto-saving behaviour
    /// </summary>
    public class AutoSavingOptions : IOptions
    {
        private AutoSavingOptions()
        {
        }

        /// <summary>
        /// Returns null when no IOptions service is registered, which makes the properties below
        /// use their defaults.
        /// </summary>
        public string LoadOption(string optionName)
        {
            return IoC.Default.TryGet<IOptions>()?.LoadOption(optionName);
        }

        public void SetOption(string optionName, string optionValue)
        {
            IoC.Default.TryGet<IOptions>()?.SetOption(optionName, optionValue);
        }

        public void Save()
        {
            IoC.Default.TryGet<IOptions>()?.Save();
        }

        public bool AutoSaveIsEnabled
        {
            get
            {
                // Enabled unless a stored value says otherwise; a stored string that is not a
                // boolean makes Boolean.Parse throw.
                return Boolean.Parse(LoadOption("MI.MineSoftShell.AutoSaving.AutoSaveIsEnabled") ?? Boolean.TrueString);
            }

            set
            {
                SetOption("MI.MineSoftShell.AutoSaving.AutoSaveIsEnabled", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public int SaveInterval
        {
            get
            {
                // The value is passed as milliseconds to Thread.Sleep, so the default 600000 is
                // ten minutes.
                return Int32.Parse(LoadOption("MI.MineSoftShell.AutoSaving.SaveInterval") ?? "600000");
            }

            set
            {
                SetOption("MI.MineSoftShell.AutoSaving.SaveInterval", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public static readonly AutoSavingOptions Default = new AutoSavingOptions();
    }
}
