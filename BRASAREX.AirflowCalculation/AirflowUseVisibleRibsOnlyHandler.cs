/*
 * Saves and restores the UseVisibleRibsOnly flag under Airflow.UseVisibleRibsOnly, writing it as
 * "True" or "False" through bool.ToString.
 */
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowUseVisibleRibsOnlyHandler : ISettingsHandler
	{
		public string SettingName => "Airflow.UseVisibleRibsOnly";

		public string SettingValue() => AirflowCalculationProperties.Default.UseVisibleRibsOnly.ToString();

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// Null keeps the current flag. Any text other than true or false, ignoring case, makes
			// Boolean.Parse throw.
			AirflowCalculationProperties.Default.UseVisibleRibsOnly = Boolean.Parse(settingValue);
		}
	}
}
