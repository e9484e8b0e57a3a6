/*
 * Rescuer movement kinds that combine up or down direction, carrying a load and breathable
 * atmosphere, plus moves while eliminating an accident.
 */
using BRASAREX.EmergencyPlan;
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
