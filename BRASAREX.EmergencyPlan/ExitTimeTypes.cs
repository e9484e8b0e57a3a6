/*
 * Five criteria by which an exit time can be determined.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    public enum ExitTimeTypes
    {
        ByTime,
        ByTemperature,
        ByRespirator,
        ByOxygenFlow,
        BySelfRescuer
    }
}
