/*
 * Saves and restores the calculation method choice as a raw string under the key
 * Airflow.CalculationMethod, in the shared AirflowCalculationProperties.Default instance.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowCalculationMethodHandler : ISettingsHandler
	{
		public string SettingName => "Airflow.CalculationMethod";

		public string SettingValue() => AirflowCalculationProperties.Default.CalculationMethod;

		public void LoadSetting(string settingValue)
		{
			// A null value leaves the current method unchanged.
			if (settingValue == null)
				return;
			AirflowCalculationProperties.Default.CalculationMethod = settingValue;
		}
	}
}
