/*
 * Sets the dust-factor requirement as a fixed multiple of the rib cross-section. A cross-section
 * of 12 gives 3.0 for a pipe and 1.8 for a flat rib, and any other rib type writes 0.
 */
using System;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class DustCalculation : IAirComponentCalculation
  {
    public bool IsApplicable(IAirComponent component) => component.TypeId == Dust.IdValue;
    public double Priority { get; } = 1.0;
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));

      AirConsumption ret = new AirConsumption();
      var sr = AirComponentProps.RibCrossSectionArea(component);
      var q = 0.0;
      var ribType = AirComponentProps.RibType(component);
      switch (ribType)
      {
        case RibTypes.Pipe:
          q = 0.25 * sr;
          break;
        case RibTypes.FlatRib:
          q = 0.15 * sr;
          break;
      }
      ret.SetFactorQ(DustFactor.IdValue, q);
      return ret;
    }
  }
}
