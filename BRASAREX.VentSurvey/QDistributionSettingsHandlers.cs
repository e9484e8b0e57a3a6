/*
 * Two settings handlers that store boolean flags of QDistributionProperties.Default as "True" or
 * "False" text. LoadSetting skips null and otherwise uses bool.Parse, which throws on any other
 * text without changing the flag.
 */
namespace BRASAREX.VentSurvey
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;

	internal class QDistributionSkipPreciseQsHandler : ISettingsHandler
	{
		public string SettingName => "DischargeDistribution.SkipPreciseDischargesHandler";

		public string SettingValue()
		{
			// The stored key above differs from the property name; the two handlers stay
			// independent of each other.
			return QDistributionProperties.Default.SkipPreciseQs.ToString();
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			QDistributionProperties.Default.SkipPreciseQs = bool.Parse(settingValue);
		}
	}

	internal class QDistributionUseVisibleRibsOnlyHandler : ISettingsHandler
	{
		public string SettingName => "DischargeDistribution.UseVisibleRibsOnly";

		public string SettingValue()
		{
			return QDistributionProperties.Default.UseVisibleRibsOnly.ToString();
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			QDistributionProperties.Default.UseVisibleRibsOnly = bool.Parse(settingValue);
		}
	}
}
