/*
 * Applies the shared gas-emission calculation to CH4 emission components, using the limit held in
 * MaxGasCValue and reporting under the CH4 factor.
 */
using System;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class CH4EmissionCalculation : GasEmissionCalculation
  {
    public override bool IsApplicable(IAirComponent component) => component.TypeId == CH4Emission.IdValue;
    public const double MaxGasCValue = 0.50; // порог 0.5%
    public override double MaxGasC { get; } = MaxGasCValue;
    public override Guid FactorId { get; } = CH4Factor.IdValue;
  }
}
