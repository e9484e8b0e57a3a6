/*
 * Saves and restores the shared atmosphere's standard pressure as text under the setting name
 * "Atmosphere.Pressure".
 */
using System.Globalization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class AtmospherePressureHandler : ISettingsHandler
	{
		#region Implementation of ISettingsHandler

		public string SettingName => "Atmosphere.Pressure";

		public string SettingValue()
		{
			return AtmosphereService.Default.StandardPressure.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			// Null or empty input keeps the current pressure. Formatting and parsing both use the
			// invariant culture, so a saved value reads back the same on any locale.
			if (!string.IsNullOrEmpty(settingValue))
				AtmosphereService.Default.StandardPressure = double.Parse(settingValue, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
