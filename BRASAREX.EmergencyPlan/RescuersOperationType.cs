/*
 * Kinds of rescue work; the last value marks switching from exploring to transporting a victim.
 */
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Виды горноспасательных работ
    /// </summary>
    public enum RescuersOperationType
    {
        Exploring,
        VictimTransportation,
        EliminationOfAnAccident,
        FromExploringToTransportation
    }
}
