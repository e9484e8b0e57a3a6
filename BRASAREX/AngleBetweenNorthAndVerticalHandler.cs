/*
 * Saves and restores the ground rotation angle of GeolocationService.Default as invariant-culture
 * text, so a value written by SettingValue parses back in LoadSetting.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	class AngleBetweenNorthAndVerticalHandler : ISettingsHandler
	{
		public const string GroundRotationAngleSetting = "AngleBetweenNorthAndVertical";

		public string SettingName
		{
			get
			{
				return GroundRotationAngleSetting;
			}
		}

		public string SettingValue()
		{
			return GeolocationService.Default.GroundRotationAngle.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
			{
				return;
			}

			double result;
			// Unparsable text leaves the current angle unchanged; NumberStyles.Any also accepts
			// forms such as "1,500.5".
			if (double.TryParse(settingValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
			{
				GeolocationService.Default.GroundRotationAngle = result;
			}
		}
	}
}
