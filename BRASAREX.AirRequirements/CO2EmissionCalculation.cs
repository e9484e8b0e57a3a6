/*
 * Applies the shared gas-emission calculation to CO2 emission components, with the limit 0.50 and
 * the CO2 factor.
 */
using System;
namespace BRASAREX.AirRequirements
{
  class CO2EmissionCalculation : GasEmissionCalculation
  {
    public override bool IsApplicable(IAirComponent component) => component.TypeId == CO2Emission.IdValue;
    public override double MaxGasC { get; } = 0.50; // порог 0.5%
    public override Guid FactorId { get; } = CO2Factor.IdValue;
  }
}
