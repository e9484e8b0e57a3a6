/*
 * Seventeen checkup categories; without explicit values they number from Error = 0 to
 * MaintenanceChecks = 16, so inserting or reordering members shifts the stored numbers.
 */
namespace BRASAREX.WelmeRen.Common
{
    public enum CheckupType
    {
        Error,
        Warning,
        Empty,
        Recommendation,
        Mandatory,
        Optional,
        Infrastructure,
        IdealScheme,
        ObjectCreating,
        Default,
        GoodToHave,
        Performance,
        Calculation,
        Required,
        Recommended,
        Local,
        MaintenanceChecks
    }
}
