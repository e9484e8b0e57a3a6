using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.IsolationEscapeways;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.Transporation;
using BRASAREX.EmergencyPlan.UI.Accidents.DataProviderForm.ViewModels;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Типы дымоемкости материалов
    /// </summary>
    public enum SmokeCoefficientType
    {
        Low,
        Middle,
        High
    }
}
