using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	///     Обработчик параметра расчета распределения расходов воздуха
	/// </summary>
	internal class QDistributionMaxErrorHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		/// <summary>
		///     Наименование параметра
		/// </summary>
		public string SettingName
		{
			// Key under which the value is stored. Renaming it orphans values already saved under
			// the old key.
			get { return "DischargeDistribution.MaxError"; }
		}

		/// <summary>
		///     Значение параметра
		/// </summary>
		public string SettingValue()
		{
            // Invariant culture keeps the decimal point the same on every locale, so the saved
            // text parses back on load.
            return QDistributionProperties.Default.MaxError.ToString (CultureInfo.InvariantCulture);
		}

		/// <summary>
		///     Загрузка параметров
		/// </summary>
		/// <param name="settingValue">Значение</param>
		public void LoadSetting (string settingValue)
		{
			// A missing setting keeps the current value. Non-numeric text throws FormatException.
			if (settingValue == null)
				return;
            QDistributionProperties.Default.MaxError = double.Parse (settingValue, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
