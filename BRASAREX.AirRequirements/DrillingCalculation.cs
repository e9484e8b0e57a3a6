/*
 * Matches drilling components and, after rejecting null arguments, returns an empty
 * AirConsumption. Drilling therefore adds no factor to the requirement.
 */
using System;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class DrillingCalculation : IAirComponentCalculation
  {
    public bool IsApplicable(IAirComponent component) => component.TypeId == Drilling.IdValue;
    public double Priority { get; } = 1.0;
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));

      return new AirConsumption();
    }
  }
}
