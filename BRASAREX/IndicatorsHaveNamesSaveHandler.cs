/*
 * Stores and restores IndicatorOptions' IndicatorsHaveNames flag as "True" or "False" text.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class IndicatorsHaveNamesSaveHandler : ISettingsHandler
	{
		#region ISettingsHandler Members
		public string SettingName
		{
			get { return "Schema.IndicatorsHaveNames"; }
		}

		public string SettingValue()
		{
			return IndicatorOptions.Default.IndicatorsHaveNames.ToString();
		}

		public void LoadSetting(string settingValue)
		{
			// Null leaves the flag as it is; text other than True or False makes bool.Parse throw.
			if (settingValue == null) {
				return;
			}
			IndicatorOptions.Default.IndicatorsHaveNames = bool.Parse(settingValue);
		}
		#endregion
	}
}
