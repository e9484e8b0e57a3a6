using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	///     Обработчик параметра расчета распределения расходов воздуха
	/// </summary>
	internal class QDistributionCorrectionMaxIterationCountHandler : ISettingsHandler
	{
		/// <summary>
		///     Наименование параметра
		/// </summary>
		public string SettingName
		{
			// Key under which the value is stored. Renaming it orphans values already saved under
			// the old key.
			get { return "DischargeDistribution.DischargeCorrectionMaxIterationCount"; }
		}

		/// <summary>
		///     Значение параметра
		/// </summary>
		public string SettingValue()
		{
            return QDistributionProperties.Default.QCorrectionMaxIterationCount.ToString (CultureInfo.InvariantCulture);
		}

		/// <summary>
		///     Загрузка параметров
		/// </summary>
		/// <param name="settingValue">Значение</param>
		public void LoadSetting (string settingValue)
		{
			if (settingValue == null)
				return;
			// Must be a whole number in invariant format. "10" loads, but "10.0" or an empty
			// string throws FormatException.
			QDistributionProperties.Default.QCorrectionMaxIterationCount = int.Parse (settingValue,
				CultureInfo.InvariantCulture);
		}
	}
}
