using System;
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan
{
    [Flags]
    public enum EscapewayTypes
    {
        Main = 1,
        Reserve = 2,
        Both = 3,
    }
}
