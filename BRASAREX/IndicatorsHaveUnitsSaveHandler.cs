/*
 * Stores and restores IndicatorOptions' IndicatorsHaveUnits flag as "True" or "False" text.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class IndicatorsHaveUnitsSaveHandler : ISettingsHandler
	{
		#region ISettingsHandler Members
		public string SettingName
		{
			get { return "Schema.IndicatorsHaveUnits"; }
		}

		public string SettingValue()
		{
			return IndicatorOptions.Default.IndicatorsHaveUnits.ToString();
		}

		public void LoadSetting(string settingValue)
		{
			// Null leaves the flag as it is; text other than True or False makes bool.Parse throw.
			if (settingValue == null) {
				return;
			}
			IndicatorOptions.Default.IndicatorsHaveUnits = bool.Parse(settingValue);
		}
		#endregion
	}
}
