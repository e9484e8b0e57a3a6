using System;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.IsolationEscapeways;
using BRASAREX.EmergencyPlan.UI.Accidents.DataProviderForm.ViewModels;
namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Типы газовыделений для вертикальных стволов
    /// </summary>
    [Flags]
    public enum GasEmissionTypes
    {
        None = 0,
        Methane = 1,
        CarbonMonoxide= 2,
        Hydrogen = 4
    }
}
