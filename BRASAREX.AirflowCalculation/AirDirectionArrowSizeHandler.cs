/*
 * Stores AirOptions.Default.AirDirectionArrowSize under a named setting, written and parsed with
 * invariant culture so the decimal separator is always a dot.
 */
using System.Globalization;

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation {
  class AirDirectionArrowSizeHandler : ISettingsHandler {
    public string SettingName { get { return "Airflow.AirDirectionArrowSize"; } }

    public string SettingValue() {
      return AirOptions.Default.AirDirectionArrowSize.ToString(CultureInfo.InvariantCulture);
    }

    public void LoadSetting(string settingValue) {
      // Null keeps the current value; malformed text makes double.Parse throw.
      if (settingValue == null)
        return;
      AirOptions.Default.AirDirectionArrowSize = double.Parse(settingValue, CultureInfo.InvariantCulture);
    }
  }
}
