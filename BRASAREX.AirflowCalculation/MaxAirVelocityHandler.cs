/*
 * Stores RibAirGradientOptions.Default.MaxAirVelocity under a named setting, written and parsed
 * with invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class MaxAirVelocityHandler : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.MaxAirVelocity"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.MaxAirVelocity.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current value; malformed text makes double.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.MaxAirVelocity = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
