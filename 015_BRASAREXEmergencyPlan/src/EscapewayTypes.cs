using System;
using BRASAREX.EmergencyPlan.UI.Accidents.DataProviderForm.ViewModels;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;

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
