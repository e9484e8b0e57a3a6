/*
 * Numeric codes for emergency and rescue-unit legend symbols. The values are explicit and not
 * contiguous, so casting an int that falls in a gap, such as 181, gives an unnamed value that
 * Enum.IsDefined rejects.
 */
namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Коды условных обозначений аварий и горноспасательных подразделений плана ликвидации аварий.
    /// </summary>
    public enum EmergencyCode
    {
        EMERGENCY_WATER_PENETRATION_SITE = 176,
        EMERGENCY_SOUFFLARY_GAS_EMISSION_PLACE = 177,
        EMERGENCY_GAS_BLOWING_SITE = 178,
        EMERGENCY_EXPLOSION_OF_GAS_AND_DUST_SITE = 179,
        EMERGENCY_ROCK_BUMP_SITE = 180,
        EMERGENCY_LOCATION_OF_SURVIVORS = 182,
        GROUND_BASE = 184,
        DIVISION_FOR_THE_MOVING = 185,
        EMERGENCY_PLATOON_COMMANDER = 188,
        EMERGENCY_SQUAD_COMMANDER = 189,
        EMERGENCY_GAS_EMISSION_PLACE = 218
    }
}
