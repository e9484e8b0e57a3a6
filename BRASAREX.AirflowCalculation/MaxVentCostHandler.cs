/*
 * Stores RibAirGradientOptions.Default.MaxVentCost under a named setting, written and parsed with
 * invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class MaxVentCostHandler : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.MaxVentilationCost"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.MaxVentCost.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current value; malformed text makes double.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.MaxVentCost = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
