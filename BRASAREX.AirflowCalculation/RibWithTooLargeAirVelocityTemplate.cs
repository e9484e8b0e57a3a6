/*
 * Enables its RibWithRedAuraTemplate base for ribs whose air velocity exceeds their allowed
 * maximum, while the too-large velocity display mode is on.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class RibWithTooLargeAirVelocityTemplate : RibWithRedAuraTemplate
    {
        public static bool AirVelocityIsTooLarge(IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }
            var maxVelocity = RibProperties.MaxAirVelocity(rib);
            if (maxVelocity == null)
            {
                return false;
            }
            var velocity = Math.Abs(RibProperties.TgdAirVelocity(rib));
            // Direction is ignored and equality passes: with a maximum of 6, a velocity of -7 is
            // too large and 6 is not; a rib with no maximum never is.
            if (velocity <= maxVelocity)
            {
                return false;
            }
            return true;
        }

        protected override bool IsEnabled(IRib rib)
        {

            if (!IoC.Scene.HasDisplayModeEnabled(DisplayTooLargeRibAirVelocityMode.ModeId))
            {
                return false;
            }
            return AirVelocityIsTooLarge(rib);
        }
    }
}
