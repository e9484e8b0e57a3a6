/*
 * Saves and restores the RibItemOptions flag for drawing airflow arrows above ribs as "True" or
 * "False" settings text.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class AirflowArrowAreAboveRibsSaveHandler : ISettingsHandler
	{
		#region ISettingsHandler Members
		public string SettingName
		{
			get { return "Schema.AirflowArrowAreAboveRibs"; }
		}

		public string SettingValue()
		{
			return RibItemOptions.Default.AirflowArrowAreAboveRibs.ToString();
		}

		public void LoadSetting(string settingValue)
		{
			// A null value means nothing was stored, so the current flag is kept.
			if (settingValue == null) {
				return;
			}
			RibItemOptions.Default.AirflowArrowAreAboveRibs = bool.Parse(settingValue);
		}
		#endregion
	}
}
