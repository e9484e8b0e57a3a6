using BRASAREX.EmergencyPlan.Enums;
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan.Enums
{
    /// <summary>
    /// Типы отношений положений между собой между положений
    /// </summary>
    public enum PositionRelationTypes
    {
        /// <summary>
        /// Положения между собой
        /// </summary>
        PositionRibs,
        /// <summary>
        /// Положения и основной путь эвакуации
        /// </summary>
        MainEscapeway,
        /// <summary>
        /// Положения и запасный путь эвакуации
        /// </summary>
        ReserveEscapeway,
        /// <summary>
        /// Положения и путь транспортировки горноспасателей
        /// </summary>
        RescueRoutes
    }
}
