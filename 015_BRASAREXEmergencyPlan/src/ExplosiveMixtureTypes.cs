using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.Transporation;
using BRASAREX.EmergencyPlan.UI.Accidents.DataProviderForm.ViewModels;
namespace BRASAREX.EmergencyPlan
{
    internal enum ExplosiveMixtureTypes
    {
        Methane,
        MethaneAndCoalDust,
    }
}
