/*
 * Internal choice between the Standart and PercussionWave explosion algorithms.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    internal enum ExplosionAlgorithmTypes
    {
        Standart,
        PercussionWave,
    }
}
