/*
 * Persists GeolocationService's OZDistortion as invariant-culture text and restores it only when
 * the text parses.
 */
using System;
using System.Globalization;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class OZDistortionHandler : ISettingsHandler
	{
		public const string OZDistortionSetting = "OZDistortion";

		public string SettingName
		{
			get { return OZDistortionSetting; }
		}

		public string SettingValue()
		{
			return GeolocationService.Default.OZDistortion.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}

			Double result;
			// Invariant culture with NumberStyles.Any reads " 1.5 " as 1.5, since surrounding
			// spaces are allowed; text that fails to parse leaves the current distortion
			// untouched.
			if (Double.TryParse(settingValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
				GeolocationService.Default.OZDistortion = result;
			}
		}
	}
}
