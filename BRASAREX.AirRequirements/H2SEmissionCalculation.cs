/*
 * Applies only to components of the H2SEmission type and supplies the inherited gas-emission
 * calculation with a concentration limit and the H2S factor id.
 */
using System;

namespace BRASAREX.AirRequirements
{
    class H2SEmissionCalculation : GasEmissionCalculation
    {

        public override Boolean IsApplicable(IAirComponent component)
        {
            return (component.TypeId == H2SEmission.IdValue);
        }

        public override double MaxGasC => 0.00071;

        public override Guid FactorId => H2SFactor.IdValue;

    }
}
