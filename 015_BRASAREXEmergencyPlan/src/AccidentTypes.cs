using BRASAREX.EmergencyPlan.UI.Accidents.DataProviderForm.ViewModels;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.IsolationEscapeways;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.Transporation;

namespace BRASAREX.EmergencyPlan { 
    public enum AccidentTypes
    {
        Other = 0,
        Fire = 1,
        Flood = 2,
    }
}
