/*
 * Always stores "0" under LayerElevationsDisplay and, whatever the stored value, null included,
 * turns layer elevation display off on load.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	public class LayerElevationsDisplayHandler : ISettingsHandler
	{
		public const string LayerElevationsDisplaySetting = "LayerElevationsDisplay";

		public string SettingName
		{
			get { return LayerElevationsDisplaySetting; }
		}

		public string SettingValue()
		{
			return "0";
		}

		public void LoadSetting(string settingValue)
		{
			GeolocationService.Default.LayerElevationsDisplay = false;
		}
	}
}
