/*
 * Stores and restores the integer under "WaterFlow.MaxIterationCount" in
 * WaterFlowCalculationProperties.Default, writing it as invariant-culture text and parsing it
 * back.
 */
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowMaxIterationCountHandler : ISettingsHandler
    {
        public string SettingName
        {
            get { return "WaterFlow.MaxIterationCount"; }
        }

        public string SettingValue()
        {
            return WaterFlowCalculationProperties.Default.MaxIterationCount.ToString(CultureInfo.InvariantCulture);
        }

        public void LoadSetting(string settingValue)
        {
            if (settingValue == null)
                return;

            // int.Parse uses integer-only rules, so text such as "10.5" throws FormatException and
            // values above int.MaxValue throw OverflowException, and in both cases the count is
            // left unchanged.
            WaterFlowCalculationProperties.Default.MaxIterationCount = int.Parse(settingValue, CultureInfo.InvariantCulture);
        }
    }
}
