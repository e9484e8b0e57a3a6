/*
 * Stores RibAirGradientOptions.Default.MaxModelP under a named setting, written and parsed with
 * invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class MaxModelPHandler : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.MaxModelP"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.MaxModelP.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current value; malformed text makes double.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.MaxModelP = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
