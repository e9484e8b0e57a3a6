/*
 * Saves and restores SavingRibFrostbiteIndex from the shared saving options under
 * "Heat.SavingRibFrostbiteIndex", using invariant-culture text for the value.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SavingRibFrostbiteIndexHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		public string SettingName => "Heat.SavingRibFrostbiteIndex";

		public string SettingValue()
		{
			var options = SavingResultsToModelOptions.Default;
			return options.SavingRibFrostbiteIndex.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
			{
				return;
			}

			var options = SavingResultsToModelOptions.Default;
			// Throws FormatException on text that is not true or false.
			options.SavingRibFrostbiteIndex = bool.Parse(settingValue);
		}
		#endregion
	}
}
