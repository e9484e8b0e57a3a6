/*
 * Settings handlers that each tie one named setting to a property of
 * PressureDistributionProperties.Default. SettingValue turns the current value into text, and
 * LoadSetting parses it back. A null value leaves the property unchanged, and malformed text makes
 * Parse throw before anything is assigned. Numbers are written and read with the invariant
 * culture, so a value such as 0.5 round-trips whatever decimal separator the user's locale uses.
 */
namespace BRASAREX.VentSurvey
{
	using System.Globalization;
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;

	internal class PressureDistributionIterationCountHandler : ISettingsHandler
	{
		public string SettingName => "PressureDistribution.IterationCount";

		public string SettingValue()
		{
			return PressureDistributionProperties.Default.IterationCount.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// int.Parse throws on text like "1.5" or "1e3" and on values outside the int range,
			// leaving the current count in place.
			PressureDistributionProperties.Default.IterationCount = int.Parse(settingValue, CultureInfo.InvariantCulture);
		}
	}

	internal class PressureDistributionMaxRibRHandler : ISettingsHandler
	{
		public string SettingName => "PressureDistribution.MaxRibR";

		public string SettingValue()
		{
			return PressureDistributionProperties.Default.MaxRibResistance.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// The invariant culture matches SettingValue, so "0.25" is read as a quarter even
			// under a comma-decimal locale.
			PressureDistributionProperties.Default.MaxRibResistance = double.Parse(settingValue, CultureInfo.InvariantCulture);
		}
	}

	internal class PressureDistributionMinNonZeroQHandler : ISettingsHandler
	{
		public string SettingName => "PressureDistribution.MinNonZeroQ";

		public string SettingValue()
		{
			return PressureDistributionProperties.Default.MinNonZeroQ.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			PressureDistributionProperties.Default.MinNonZeroQ = double.Parse(settingValue, CultureInfo.InvariantCulture);
		}
	}

	internal class PressureDistributionUseRibResistancesHandler : ISettingsHandler
	{
		public string SettingName => "PressureDistribution.UseRibResistances";

		public string SettingValue()
		{
			return PressureDistributionProperties.Default.UseRibResistances.ToString(CultureInfo.InvariantCulture);
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			// bool.Parse accepts "True" or "False" in any letter case, which covers the text that
			// bool.ToString produces in SettingValue.
			PressureDistributionProperties.Default.UseRibResistances = bool.Parse(settingValue);
		}
	}

	internal class PressureDistributionUseVisibleRibsOnlyHandler : ISettingsHandler
	{
		public string SettingName => "PressureDistribution.UseVisibleRibsOnly";

		public string SettingValue()
		{
			// bool.ToString takes no culture and always yields "True" or "False", so this matches
			// the culture-aware call in the previous handler.
			return PressureDistributionProperties.Default.UseVisibleRibsOnly.ToString();
		}

		public void LoadSetting(string settingValue)
		{
			if (settingValue == null)
				return;
			PressureDistributionProperties.Default.UseVisibleRibsOnly = bool.Parse(settingValue);
		}
	}
}
