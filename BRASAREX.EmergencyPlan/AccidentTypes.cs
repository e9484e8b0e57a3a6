/*
 * Kinds of accident, with Other as the zero default value.
 */
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan { 
    public enum AccidentTypes
    {
        Other = 0,
        Fire = 1,
        Flood = 2,
    }
}
