/*
 * Persists GeolocationService's OverheadAngle as invariant-culture text and restores it only when
 * the text parses.
 */
using System;
using System.Globalization;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class OverheadAngleHandler : ISettingsHandler
	{
		public const string OverheadAngleSetting = "OverheadAngle";

		public string SettingName
		{
			get { return OverheadAngleSetting; }
		}

		public string SettingValue()
		{
			return GeolocationService.Default.OverheadAngle.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}

			Double result;
			// NumberStyles.Any with invariant culture reads "45.0" as 45 whatever the user's
			// locale; null or unparsable text keeps the current overhead angle.
			if (Double.TryParse(settingValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
				GeolocationService.Default.OverheadAngle = result;
			}
		}
	}
}
