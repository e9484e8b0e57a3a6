/*
 * Three built-in responsible roles: an operator and two directors.
 */
namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons
{
    public enum ResponsiblePersonDefaults
    {
        Operator, AccidentResponseDirector, MineRescueOperationsDirector
    }
}
