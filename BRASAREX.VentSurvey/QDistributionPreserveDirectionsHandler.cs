using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	///     Обработчик параметра расчета распределения расходов воздуха
	/// </summary>
	internal class QDistributionPreserveDirectionsHandler : ISettingsHandler
	{
		/// <summary>
		///     Наименование параметра
		/// </summary>
		public string SettingName
		{
			get { return "DischargeDistribution.PreserveDirections"; }
		}

		/// <summary>
		///     Значение параметра
		/// </summary>
		public string SettingValue()
		{
			// bool.ToString writes "True" or "False", which the load method below parses back.
			return QDistributionProperties.Default.PreserveQDirections.ToString ();
		}

		/// <summary>
		///     Загрузка параметров
		/// </summary>
		/// <param name="settingValue">Значение</param>
		public void LoadSetting (string settingValue)
		{
			if (settingValue == null)
				return;
			bool preserveDirections;
            // Text that is not a boolean gives true. Only text that parses as false turns
            // direction preservation off.
            QDistributionProperties.Default.PreserveQDirections =
				!bool.TryParse (settingValue, out preserveDirections) || preserveDirections;
		}
	}
}
