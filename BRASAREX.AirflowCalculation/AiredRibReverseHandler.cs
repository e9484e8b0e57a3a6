/*
 * Reverses a rib in place by negating its Q, its vent survey Q and its user-defined pressure
 * difference, so a second call restores all three; a null rib throws.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class AiredRibReverseHandler : IRibReverseHandler
    {
        public void Reverse(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            rib.Q = -rib.Q;
            RibProperties.SetVentSurveyQ(rib, -RibProperties.VentSurveyQ(rib));
            RibProperties.SetUserDefinedDeltaP(rib, -RibProperties.UserDefinedDeltaP(rib));
        }
    }
}
