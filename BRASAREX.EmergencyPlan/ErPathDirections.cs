/*
 * Two directions of a path relative to a position: to it or from it.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Extensions;

namespace BRASAREX.EmergencyPlan
{
    public enum ErPathDirections
    {
        ToPosition,
        FromPosition
    }
}
