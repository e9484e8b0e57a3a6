/*
 * Stores RibAirGradientOptions.Default.QDeviationColorSchema, an int, under a named setting,
 * written and parsed with invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class QVarianceColorSchema : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.QVarianceColor"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.QDeviationColorSchema.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current scheme; text such as "2.5" or "abc" makes int.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.QDeviationColorSchema = int.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
