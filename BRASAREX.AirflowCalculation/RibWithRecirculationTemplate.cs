/*
 * Enables its RibWithRedAuraTemplate base for ribs that RibProperties reports as having
 * recirculation, while that display mode is on.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibWithRecirculationTemplate : RibWithRedAuraTemplate
    {
        protected override bool IsEnabled(IRib rib)
        {
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibsWithRecirculationMode.ModeId))
            {
                return false;
            }
            return RibProperties.HasRecirculation(rib);
        }
    }
}
