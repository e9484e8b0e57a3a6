/*
 * Saves and restores the UseSeals flag under the key Airflow.UseBlindBulkheads, writing it as
 * "True" or "False" through bool.ToString.
 */
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowUseSealsHandler : ISettingsHandler
	{
		public string SettingName => "Airflow.UseBlindBulkheads";

		public string SettingValue() => AirflowCalculationProperties.Default.UseSeals.ToString();

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// Boolean.Parse reads the stored "True"/"False" text without regard to case. Null
			// leaves the flag unchanged.
			AirflowCalculationProperties.Default.UseSeals = Boolean.Parse(settingValue);
		}
	}
}
