/*
 * Saves and restores the shared atmosphere density as text under the fixed setting name
 * "Atmosphere.Density".
 */
using System.Globalization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class AtmosphereDensityHandler : ISettingsHandler
	{
		#region Implementation of ISettingsHandler

		public string SettingName => "Atmosphere.Density";

		public string SettingValue()
		{
			return AtmosphereService.Default.Density.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			// Null or empty text keeps the current density. Parsing uses the same invariant
			// culture that SettingValue writes with, so "1.2" round-trips on any locale.
			if (!string.IsNullOrEmpty(settingValue))
				AtmosphereService.Default.Density = double.Parse(settingValue, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
