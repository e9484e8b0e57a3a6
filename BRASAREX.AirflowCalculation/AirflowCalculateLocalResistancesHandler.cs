using System;
using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Обработчик пользовательской настройки "Рассчитывать местные сопротивления".
    /// </summary>
    class AirflowCalculateLocalResistancesHandler : ISettingsHandler
    {
        /// <summary>
        /// Имя настройки.
        /// </summary>
        public string SettingName
        {
            get
            {
                return "Airflow.CalculateLocalResistances";
            }
        }

        /// <summary>
        /// Возвращает значение настройки.
        /// </summary>
        /// <returns> Значение настройки. </returns>
        public string SettingValue()
        {
            // Gives "True" or "False", matching what LoadSetting parses back.
            return AirflowCalculationProperties.Default.CalculateLocalResistances.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Установка значения настройки.
        /// </summary>
        /// <param name="settingValue">
        /// Значение настройки.
        /// </param>
        public void LoadSetting(string settingValue)
        {
            // A null value means nothing was saved, so the current flag is kept.
            if (settingValue == null)
            {
                return;
            }

            // Boolean.Parse ignores letter case and surrounding spaces, but throws on any other
            // text.
            AirflowCalculationProperties.Default.CalculateLocalResistances = Boolean.Parse(settingValue);
        }
    }
}
