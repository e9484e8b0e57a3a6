using BRASAREX.EmergencyPlan;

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
