/*
 * Stores RibAirGradientOptions.Default.ModelDeltaPColorSchema, an int, under a named setting,
 * written and parsed with invariant culture.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
  class ModelDeltaPColorSchemaHandler : ISettingsHandler
  {
    public string SettingName { get { return "RibAirGradient.DeltaModelPColor"; } }

    public string SettingValue()
    {
      return RibAirGradientOptions.Default.ModelDeltaPColorSchema.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue)
    {
      // Null keeps the current scheme; text such as "2.5" or "abc" makes int.Parse throw.
      if (settingValue == null)
        return;
      RibAirGradientOptions.Default.ModelDeltaPColorSchema = int.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
