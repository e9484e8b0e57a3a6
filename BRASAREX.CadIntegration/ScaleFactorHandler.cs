using BRASAREX.WelmeRen.Common;

using System.Globalization;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Обработчик настройки коэффициента масштабирования.
    /// </summary>
    internal class ScaleFactorHandler : ISettingsHandler
    {
        /// <summary>
        /// См. <see cref="ISettingsHandler.SettingName"/>.
        /// </summary>
        public string SettingName
        {
            get { return "CAD.ScaleFactor"; }
        }

        /// <summary>
        /// См. <see cref="ISettingsHandler.SettingValue"/>.
        /// </summary>
        public string SettingValue()
        {
            // Invariant culture so that LoadSetting parses the same text back regardless of
            // machine culture.
            return CadOptions.Default.ScaleFactor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// См. <see cref="ISettingsHandler.LoadSetting"/>.
        /// </summary>
        public void LoadSetting(string settingValue)
        {
            // A missing setting keeps the current value, 1 by default.
            if (settingValue == null)
            {
                return;
            }

            // Malformed text throws FormatException; a value of zero or less is dropped by the
            // ScaleFactor setter.
            CadOptions.Default.ScaleFactor = double.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
