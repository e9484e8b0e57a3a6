/*
 * Enables its RibWithRedAuraTemplate base for ribs whose calculated Q and vent survey Q point in
 * opposite directions, while that display mode is on.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibWithNotCoordinatedQsTemplate : RibWithRedAuraTemplate
    {
        protected override bool IsEnabled(IRib rib)
        {

            if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibsNotCoordinatedQsMode.ModeId))
            {
                return false;
            }
            return HasNotCoordinatedQs(rib);
        }

        public static bool HasNotCoordinatedQs(IRib rib)
        {
            double q = rib.Q;
            if (Math.Abs(q) < 0.1)
            {
                return false;
            }
            double vsQ = RibProperties.VentSurveyQ(rib);
            if (Math.Abs(vsQ) < 0.1)
            {
                return false;
            }
            // Both values must be at least 0.1 in magnitude: Q = 12 with survey Q = -3 gives a
            // negative product and true, while Q = 0.05 gives false.
            return q * vsQ < 0;
        }
    }
}
