/*
 * Persists GeolocationService's OYDistortion as invariant-culture text and restores it only when
 * the text parses.
 */
using System;
using System.Globalization;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class OYDistortionHandler : ISettingsHandler
	{
		public const string OYDistortionSetting = "OYDistortion";

		public string SettingName
		{
			get { return OYDistortionSetting; }
		}

		public string SettingValue()
		{
			return GeolocationService.Default.OYDistortion.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}

			Double result;
			// Invariant culture with NumberStyles.Any reads "-0.25" as -0.25 on any locale; text
			// that fails to parse leaves the current distortion untouched.
			if (Double.TryParse(settingValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result)) {
				GeolocationService.Default.OYDistortion = result;
			}
		}
	}
}
