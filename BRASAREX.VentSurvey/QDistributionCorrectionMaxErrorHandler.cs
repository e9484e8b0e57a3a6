using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	///     Обработчик параметра расчета распределения расходов воздуха
	/// </summary>
	internal class QDistributionCorrectionMaxErrorHandler : ISettingsHandler
	{
		/// <summary>
		///     Наименование параметра
		/// </summary>
		public string SettingName
		{
			// Key under which the value is stored. Renaming it orphans values already saved under
			// the old key.
			get { return "DischargeDistribution.DischargeCorrectionMaxError"; }
		}

		/// <summary>
		///     Значение параметра
		/// </summary>
		public string SettingValue()
		{
			// Invariant culture keeps the decimal point the same on every locale, so the saved
			// text parses back on load.
			return QDistributionProperties.Default.QCorrectionMaxError.ToString (CultureInfo.InvariantCulture);
		}

		/// <summary>
		///     Загрузка параметров
		/// </summary>
		/// <param name="settingValue">Значение</param>
		public void LoadSetting (string settingValue)
		{
			// A missing setting keeps the current value. Text that is not a number throws
			// FormatException.
			if (settingValue == null)
				return;
			QDistributionProperties.Default.QCorrectionMaxError = double.Parse (settingValue, CultureInfo.InvariantCulture);
		}
	}
}
