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
}
