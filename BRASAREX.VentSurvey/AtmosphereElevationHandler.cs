/*
 * Saves and restores the shared atmosphere elevation as text under the fixed setting name
 * "Atmosphere.Elevation".
 */
using System.Globalization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class AtmosphereElevationHandler : ISettingsHandler
	{
		#region Implementation of ISettingsHandler

		public string SettingName => "Atmosphere.Elevation";

		public string SettingValue()
		{
			return AtmosphereService.Default.Elevation.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			// Null or empty text leaves the elevation unchanged. Parsing uses the invariant
			// culture that SettingValue formats with, so the decimal point survives any locale.
			if (!string.IsNullOrEmpty(settingValue))
				AtmosphereService.Default.Elevation = double.Parse(settingValue, CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
