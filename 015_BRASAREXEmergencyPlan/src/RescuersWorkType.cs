using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.Exploring;
using BRASAREX.EmergencyPlan.UI.Scenario.Goto.PositionRedactors.Stages.Transporation;
using BRASAREX.EmergencyPlan.UI.Accidents.DataProviderForm.ViewModels;
namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Виды работы горноспасателей
    /// </summary>
    public enum RescuersWorkType
    {
        MoveDown,
        MoveUp,
        MoveDownLoad,
        MoveUpLoad,
        MoveDownBreathableAtmosphere,
        MoveUpBreathableAtmosphere,
        MoveDownLoadBreathableAtmosphere,
        MoveUpLoadBreathableAtmosphere,
        EliminationOfAnAccidentMoveUp,
        EliminationOfAnAccidentMoveDown,
    }
}
