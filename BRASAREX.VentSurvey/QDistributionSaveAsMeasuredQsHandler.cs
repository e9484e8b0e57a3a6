using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    ///     Обработчик параметра расчета распределения расходов воздуха
    /// </summary>
    internal class QDistributionSaveAsMeasuredQsHandler : ISettingsHandler
    {
        /// <summary>
        ///     Наименование параметра
        /// </summary>
        public string SettingName
        {
            get { return "DischargeDistribution.SaveAsMeasuredQs"; }
        }

        /// <summary>
        ///     Значение параметра
        /// </summary>
        public string SettingValue ()
        {
            // bool.ToString writes "True" or "False", which bool.Parse accepts on load.
            return QDistributionProperties.Default.SaveAsMeasuredQs.ToString ();
        }

        /// <summary>
        ///     Загрузка параметров
        /// </summary>
        /// <param name="settingValue">Значение</param>
        public void LoadSetting (string settingValue)
        {
            // A missing setting keeps the current value.
            if (settingValue == null)
                return;
            // Unlike the preserve-directions handler, this does not fall back. Any text other than
            // "true" or "false" (any letter case) throws FormatException.
            QDistributionProperties.Default.SaveAsMeasuredQs = bool.Parse (settingValue);
        }
    }
}
