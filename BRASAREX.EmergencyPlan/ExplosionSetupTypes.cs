/*
 * Internal list of three ways an explosion can be set up.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    internal enum ExplosionSetupTypes
    {
        MatterMass,
        ByHand,
        Gas
    }
}
