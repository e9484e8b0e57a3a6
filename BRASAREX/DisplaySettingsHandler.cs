/*
 * Writes DisplaySettingsService.StoredToFile to a string through XmlHelper and reads saved text
 * back into that same object on load; null input is skipped.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	class DisplaySettingsHandler : ISettingsHandler
	{
		public string SettingName
		{
			get
			{
				return "DisplaySettingsService";
			}
		}

		public string SettingValue()
		{
			return XmlHelper.WriteToString(DisplaySettingsService.StoredToFile);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
			{
				return;
			}

			XmlHelper.TryToReadFromString(DisplaySettingsService.StoredToFile, settingValue);
		}
	}
}
