/*
 * Handles engine components for the Cyrerix method by running the shared EngineCalculation with
 * its own coincidence factors of 0.9 and 0.85 and a diesel rate of 0.05 per horsepower. These
 * properties are set before Calculate runs.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class CyrerixEngineCalculation : IAirComponentCalculation
    {

        public bool IsApplicable(IAirComponent component) => component.TypeId == Engine.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            EngineCalculation calculation = new EngineCalculation();
            calculation.CoincidenceFactor2 = 0.9;
            calculation.CoincidenceFactor3 = 0.85;
            calculation.QPerHorsepowerForDiesel = 0.05;
            return calculation.Calculate(component, section);
        }
    }
}
