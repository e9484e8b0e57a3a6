/*
 * Stores the SavingNodeAirT flag of the shared saving options under the key "Heat.SavingNodeAirT"
 * and restores it on load. The value is written as "True" or "False" in invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SavingNodeAirTHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		public string SettingName => "Heat.SavingNodeAirT";

		public string SettingValue()
		{
			var options = SavingResultsToModelOptions.Default;
			return options.SavingNodeAirT.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			// A null value means nothing is stored, so the default of true is kept.
			if (settingValue == null)
			{
				return;
			}

			var options = SavingResultsToModelOptions.Default;
			// bool.Parse ignores case but throws FormatException on any other text.
			options.SavingNodeAirT = bool.Parse(settingValue);
		}
		#endregion
	}
}
