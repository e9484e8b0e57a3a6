using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Обработчик настройки единицы измерения длины.
    /// </summary>
    internal class UnitOfLengthHandler : ISettingsHandler
    {
        /// <summary>
        /// См. <see cref="ISettingsHandler.SettingName"/>.
        /// </summary>
        public string SettingName
        {
            get { return "CAD.UnitOfLength"; }
        }

        /// <summary>
        /// См. <see cref="ISettingsHandler.SettingValue"/>.
        /// </summary>
        public string SettingValue()
        {
            return CadOptions.Default.UnitOfLengthId.ToString();
        }

        /// <summary>
        /// См. <see cref="ISettingsHandler.LoadSetting"/>.
        /// </summary>
        public void LoadSetting(string settingValue)
        {
            // A missing setting keeps the default unit, meters.
            if (settingValue == null)
            {
                return;
            }

            // A string that is not a Guid throws FormatException; the value is not checked against
            // known units.
            CadOptions.Default.UnitOfLengthId = Guid.Parse(settingValue);
        }
    }
}
