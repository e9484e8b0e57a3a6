/*
 * Enables its RibWithRedAuraTemplate base for ribs that RibProperties reports as having a wrong
 * measured pressure delta, while that display mode is on.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibWithWrongPressureDeltaTemplate : RibWithRedAuraTemplate
    {
        protected override bool IsEnabled(IRib rib)
        {
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibsWithNotCoordinatedPressureAndQMode.ModeId))
            {
                return false;
            }
            return RibProperties.HasWrongMeasuredAirPDelta(rib);
        }
    }
}
