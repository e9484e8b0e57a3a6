/*
 * Saves and restores the UseVentWindowBulkheads flag under the key Airflow.UseUsualBulkheads,
 * writing it as "True" or "False" through bool.ToString.
 */
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowUseUsualBulkheadsHandler : ISettingsHandler
	{
		public string SettingName => "Airflow.UseUsualBulkheads";

		public string SettingValue() => AirflowCalculationProperties.Default.UseVentWindowBulkheads.ToString();

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// Null keeps the current flag. Any text other than true or false, ignoring case, makes
			// Boolean.Parse throw.
			AirflowCalculationProperties.Default.UseVentWindowBulkheads = Boolean.Parse(settingValue);
		}
	}
}
