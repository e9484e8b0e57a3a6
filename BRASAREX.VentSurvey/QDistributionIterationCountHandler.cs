using System.Globalization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	///     Обработчик параметра расчета распределения расходов воздуха
	/// </summary>
	internal class QDistributionIterationCountHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		/// <summary>
		///     Наименование параметра
		/// </summary>
		public string SettingName
		{
			// Key under which the value is stored. Renaming it orphans values already saved under
			// the old key.
			get { return "DischargeDistribution.IterationCount"; }
		}

		/// <summary>
		///     Значение параметра
		/// </summary>
		public string SettingValue()
		{
            return QDistributionProperties.Default.IterationCount.ToString (CultureInfo.InvariantCulture);
		}

		/// <summary>
		///     Загрузка параметров
		/// </summary>
		/// <param name="settingValue">Значение</param>
		public void LoadSetting (string settingValue)
		{
			if (settingValue == null)
				return;
            // Must be a whole number in invariant format. "50" loads, but "50.5" throws
            // FormatException.
            QDistributionProperties.Default.IterationCount = int.Parse (settingValue, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
