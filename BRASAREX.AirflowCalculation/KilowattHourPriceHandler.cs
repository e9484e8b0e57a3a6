/*
 * Stores AirOptions.Default.KilowattHourPrice under a named setting, written and parsed with
 * invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation {
  class KilowattHourPriceHandler : ISettingsHandler {
    public string SettingName { get { return "Airflow.KilowattHourPrice"; } }

    public string SettingValue() {
      return AirOptions.Default.KilowattHourPrice.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue) {
      if (settingValue == null)
        return;
      AirOptions.Default.KilowattHourPrice = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
