/*
 * Stores RibAirGradientOptions.Default.MinPowerInput under a named setting, written and parsed
 * with invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class MinPowerInputHandler : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.MinPowerInput"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.MinPowerInput.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current value; malformed text makes double.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.MinPowerInput = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
