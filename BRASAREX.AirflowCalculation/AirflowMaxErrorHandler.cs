/*
 * Saves and restores the maximum error as text under Airflow.MaxError. It uses the invariant
 * culture in both directions, so a value such as 0.001 round-trips under any locale.
 */
using BRASAREX.WelmeRen.Common;
using System.Globalization;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowMaxErrorHandler : ISettingsHandler
	{
		public string SettingName => "Airflow.MaxError";

		public string SettingValue() => AirflowCalculationProperties.Default.MaxError.ToString(CultureInfo.InvariantCulture);

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// Null keeps the current value. Non-numeric text makes double.Parse throw a
			// FormatException.
			AirflowCalculationProperties.Default.MaxError = double.Parse(settingValue, CultureInfo.InvariantCulture);
		}
	}
}
