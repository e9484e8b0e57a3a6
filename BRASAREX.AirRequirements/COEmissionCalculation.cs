/*
 * Applies the shared gas-emission calculation to CO emission components, with the far lower limit
 * 0.0017 and the CO factor.
 */
using System;
namespace BRASAREX.AirRequirements
{
  class COEmissionCalculation : GasEmissionCalculation
  {
    public override bool IsApplicable(IAirComponent component) => component.TypeId == COEmission.IdValue;
    public const double MaxGasCValue = 0.0017;
    public override double MaxGasC { get; } = MaxGasCValue;
    public override Guid FactorId { get; } = COFactor.IdValue;
  }
}
