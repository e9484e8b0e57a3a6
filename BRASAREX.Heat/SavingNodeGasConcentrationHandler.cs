/*
 * Saves and restores the SavingNodeGasConcentration flag of the shared saving options under
 * "Heat.SavingNodeGasConcentration". It writes the value with invariant culture and reads it back
 * with bool.Parse.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SavingNodeGasConcentrationHandler : ISettingsHandler
	{
		#region ISettingsHandler Members

		public string SettingName => "Heat.SavingNodeGasConcentration";

		public string SettingValue()
		{
			var options = SavingResultsToModelOptions.Default;
			return options.SavingNodeGasConcentration.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
			{
				return;
			}

			var options = SavingResultsToModelOptions.Default;
			// Text other than true or false, in any case, makes bool.Parse throw.
			options.SavingNodeGasConcentration = bool.Parse(settingValue);
		}
		#endregion
	}
}
