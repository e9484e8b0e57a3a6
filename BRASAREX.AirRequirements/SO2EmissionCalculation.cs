/*
 * Applies only to components of the SO2Emission type and supplies the inherited gas-emission
 * calculation with a concentration limit and the SO2 factor id.
 */
using System;

namespace BRASAREX.AirRequirements
{
    class SO2EmissionCalculation : GasEmissionCalculation
    {
        public override Boolean IsApplicable(IAirComponent component)
        {
            return (component.TypeId == SO2Emission.IdValue);
        }

        public override double MaxGasC => 0.00038;

        public override Guid FactorId => SO2Factor.IdValue;

    }
}
