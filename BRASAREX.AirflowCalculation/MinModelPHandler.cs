/*
 * Stores RibAirGradientOptions.Default.MinModelP under a named setting, written and parsed with
 * invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class MinModelPHandler : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.MinModelP"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.MinModelP.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current value; malformed text makes double.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.MinModelP = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
