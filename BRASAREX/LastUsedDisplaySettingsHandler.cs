/*
 * Saves a snapshot of the current display settings as an XML string and, on load, applies it only
 * if the XML reads back into a DisplaySettings object.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class LastUsedDisplaySettingsHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		public string SettingName
		{
			get { return "LastUsedDisplaySettings"; }
		}

		public string SettingValue()
		{
			var displaySettings = new DisplaySettings();
			displaySettings.SaveCurrent();
			return XmlHelper.WriteToString(displaySettings);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}
			var displaySettings = new DisplaySettings();
			// A failed read is dropped without a message, and the current settings stay in place.
			bool readSucceeded = XmlHelper.TryToReadFromString(displaySettings, settingValue);
			if (readSucceeded) {
				displaySettings.Apply();
			}
		}

		#endregion
	}
}
