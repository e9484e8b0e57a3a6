/*
 * Settable input bag for an explosion calculation: a rib track, the offset on the exploded rib,
 * mixture and combustion values, and flags choosing calculation by mass or by hand.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class CalculateExplosionParams
    {
        public IRib[] RibTrack { get; set; }
        public double ExplodedRibOffset { get; set; }
        public ExplosiveMixtureTypeBase ExplosiveMixtureType { get; set; }
        public double CombustibleMixtureAirDistance { get; set; }
        public double HeatOfCombustion { get; set; }
        public double ExplosivesMass { get; set; }
        public bool IsCalculateByMass { get; set; }
        public bool IsCalculateByHand { get; set; }
        public double ExplosionInitialPressure { get; set; }
    }
}
