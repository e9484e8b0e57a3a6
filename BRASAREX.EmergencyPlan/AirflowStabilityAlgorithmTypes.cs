/*
 * Names two airflow stability algorithm choices: Power and Temperature.
 */
using BRASAREX.EmergencyPlan;
namespace BRASAREX.EmergencyPlan
{
    public enum AirflowStabilityAlgorithmTypes
    {
        Power,
        Temperature
    }
}
