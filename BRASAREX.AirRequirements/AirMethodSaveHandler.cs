using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Сохраняет с моделью выбранную методику расчета количества воздуха и восстанавливает ее при открытии
	/// </summary>
	internal class AirMethodSaveHandler : ISettingsHandler
	{
		public string SettingName => "Air.CalculationMethod";

		public string SettingValue() => AirService.Default.MethodId.ToString();

		public void LoadSetting(string settingValue)
		{
			// An unreadable value keeps the current method.
			if (Guid.TryParse(settingValue, out var methodId))
				AirService.Default.MethodId = methodId;
		}
	}

	/// <summary>
	/// Сохраняет с моделью способ расчета вентиляторов местного проветривания
	/// </summary>
	internal class FanCalcMethodSaveHandler : ISettingsHandler
	{
		public string SettingName => "Air.FanCalcMethod";

		public string SettingValue() => AirService.Default.FanCalcMethod.ToString();

		public void LoadSetting(string settingValue)
		{
			if (Enum.TryParse(settingValue, out FanCalcMethods method))
				AirService.Default.FanCalcMethod = method;
		}
	}

	/// <summary>
	/// Сохраняет с моделью, учитываются ли правила выбора типа участка (флажок окна настроек)
	/// </summary>
	internal class HierarchySiteRuleActivityHandler : ISettingsHandler
	{
		public string SettingName => "Air.EnableHierarchySitesRule";

		public string SettingValue() => IoC.EnableHierarchySitesRule.ToString();

		public void LoadSetting(string settingValue)
		{
			if (bool.TryParse(settingValue, out var enabled))
				IoC.EnableHierarchySitesRule = enabled;
		}
	}
}
