/*
 * Internal explosive mixture choice: methane alone, or methane with coal dust.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    internal enum ExplosiveMixtureTypes
    {
        Methane,
        MethaneAndCoalDust,
    }
}
