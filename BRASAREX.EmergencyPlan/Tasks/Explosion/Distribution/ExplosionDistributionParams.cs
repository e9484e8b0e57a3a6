/*
 * Settable, unvalidated inputs for an explosion distribution calculation: a path of IRib values,
 * an offset on the exploded rib, mixture and setup type objects, and four numeric quantities.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution
{
    public sealed class ExplosionDistributionParams
    {
        public IRib[] ExplosionPath { get; set; }
        public double ExplodedRibOffset { get; set; }

        public ExplosiveMixtureTypeBase ExplosiveMixtureType { get; set; }

        public StandartAlgorithmExplosionSetupTypeBase ExplosionSetupType { get; set; }

        public double CombustibleMixtureAirDistance { get; set; }
        public double ExplosivesMass { get; set; }
        public double HeatOfCombustion { get; set; }
        public double ExplosionInitialPressure { get; set; }
    }
}
