/*
 * Bit flags for escape routes; Both equals Main combined with Reserve.
 */
using System;
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan
{
    [Flags]
    public enum EscapewayTypes
    {
        None = 0,
        Main = 1,
        Reserve = 2,
        Both = 3,
    }
}
