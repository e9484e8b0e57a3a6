/*
 * Saves and restores the maximum iteration count as invariant-culture text under
 * Airflow.MaxIterationCount, in the shared AirflowCalculationProperties.Default instance.
 */
using BRASAREX.WelmeRen.Common;
using System.Globalization;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowMaxIterationCountHandler : ISettingsHandler
	{
		public string SettingName => "Airflow.MaxIterationCount";

		public string SettingValue() => AirflowCalculationProperties.Default.MaxIterationCount.ToString(CultureInfo.InvariantCulture);

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// Null keeps the current count. Text that is not an integer, such as "100.5", makes
			// int.Parse throw.
			AirflowCalculationProperties.Default.MaxIterationCount = int.Parse(settingValue, CultureInfo.InvariantCulture);
		}
	}
}
