/*
 * Internal display state telling whether an explosion wave has been set.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    internal enum ExplosionWaveDisplayModes
    {
        ExplosionWaveIsNotSet,
        ExplosionWaveIsSet,
    }
}
