/*
 * Persists the default colour of rib end nodes as the decimal text of its ARGB integer and
 * rebuilds it through ColorExtensions.FromArgb.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class RibEndNodeColorSaveHandler : ISettingsHandler
	{
		#region ISettingsHandler Members
		public string SettingName
		{
			get { return "Schema.RibEndNodeColor"; }
		}

		public string SettingValue()
		{
			return RibEndNodeOptions.Default.DefaultColor.ToArgb().ToString();
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null) {
				return;
			}
			// Text that is not an integer, or is out of int range, makes int.Parse throw.
			RibEndNodeOptions.Default.DefaultColor = ColorExtensions.FromArgb(int.Parse(settingValue));
		}
		#endregion
	}
}
