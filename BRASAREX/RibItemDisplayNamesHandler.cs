/*
 * Loads RibItemDisplayNameService.Default.DataString from saved text, while SettingValue always
 * returns an empty string.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	class RibItemDisplayNamesHandler : ISettingsHandler
	{
		public string SettingName
		{
			get
			{
				return "RibItemDisplayNames";
			}
		}

		public string SettingValue()
		{
			return string.Empty;
		}

		public void LoadSetting(string settingValue)
		{
			// The empty value that SettingValue produces is skipped here.
			if (string.IsNullOrEmpty(settingValue))
			{
				return;
			}

			RibItemDisplayNameService.Default.DataString = settingValue;
		}
	}
}
