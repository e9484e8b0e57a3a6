using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Режимы отображения распространения дыма
    /// </summary>
    internal enum SmokeDisplayModes
    {
        FireIsNotSet,
        FireIsSet,
    }
}
