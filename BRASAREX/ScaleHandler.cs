/*
 * Saves and restores GeolocationService.Default.ScaleXY under "GeolocationScale", writing and
 * parsing with invariant culture so the stored text reads back the same on any locale.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	class ScaleHandler : ISettingsHandler
	{
		public const string ScaleSetting = "GeolocationScale";

		public string SettingName
		{
			get
			{
				return ScaleSetting;
			}
		}

		public string SettingValue()
		{
			return GeolocationService.Default.ScaleXY.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
			{
				return;
			}

			double result;
			// A null or unparsable value keeps the current scale.
			if (double.TryParse(settingValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
			{
				GeolocationService.Default.ScaleXY = result;
			}
		}
	}
}
