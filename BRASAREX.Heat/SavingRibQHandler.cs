/*
 * Saves and restores the SavingRibQ flag of the shared options under "Heat.SavingRibQ". It writes
 * the value as invariant text and parses it back with bool.Parse.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SavingRibQHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		public string SettingName => "Heat.SavingRibQ";

		public string SettingValue()
		{
			var options = SavingResultsToModelOptions.Default;
			return options.SavingRibQ.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
			{
				return;
			}

			var options = SavingResultsToModelOptions.Default;
			// Any text other than true or false makes this throw.
			options.SavingRibQ = bool.Parse(settingValue);
		}
		#endregion
	}
}
