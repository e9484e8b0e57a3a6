/*
 * Computes the air need of a service chamber by its type. Storage rooms, shops and garages get an
 * oxygen-factor share of their volume. Electric machine rooms get a heat-factor flow from machine
 * losses, and power chambers get both a battery-gas flow and a heat-factor flow. Heat flows are
 * set only when air temperature is below 26, and unlisted types return an empty result.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX.AirRequirements
{
  class CameraCalculation : IAirComponentCalculation
  {
    public bool IsApplicable(IAirComponent component) => component.TypeId == Camera.IdValue;
    public double Priority { get; } = 1.0; // Components priority in calculation stack
    public AirConsumption Calculate(IAirComponent component, MineSection section)
    {
      if (component == null) throw new ArgumentNullException(nameof(component));
      if (section == null) throw new ArgumentNullException(nameof(section));

      AirConsumption ret = new AirConsumption(); // Результат расчетов для одного компонента (исходящая струя, свежая струя, на камеру и т.д.)
      double q = 0.0;
      var type = AirComponentProps.ServiceCameraType(component);
      switch (type)
      {
        case ServiceCameraTypes.ExplosivesDepot:
        case ServiceCameraTypes.StorageOfFuelsAndLubricants:
        case ServiceCameraTypes.MachineShop:
        case ServiceCameraTypes.Garage:
          var vm = AirComponentProps.RibVolume(component);
          var percent = 0.33;
          // Explosives depots use 0.07 of the volume and the others use 0.33. A volume of 600
          // gives 0.7 or 3.3 after dividing by 60.
          if (type == ServiceCameraTypes.ExplosivesDepot)
            percent = 0.07;
          q = percent * vm / 60.0;
          ret.SetFactorQ(O2Factor.IdValue, q);
          break;
        case ServiceCameraTypes.ElectricMachinesCamera:
          var t0 = AirComponentProps.AirTemperature(component);
          // At or above 26, the divisor 26 − t0 would be zero or negative, so no heat factor is
          // set at all.
          if (t0 < 26.0)
          {
            var electricMachines = AirComponentProps.ElectricMachines(component);
            for (int i = 0; i < electricMachines.Count; i++)
            {
              var m = electricMachines[i];
              q += m.Power * (1.0 - m.Efficiency) * m.LoadingFactor;
            }
            // Losses are power × (1 − efficiency) × loading. One machine of 100 at 0.9 efficiency
            // and full load gives 10, and at t0 = 16 the flow is 10 × 50 / 10 / 60 ≈ 0.83.
            q *= 50.0 / (26.0 - t0) / 60.0;
            ret.SetFactorQ(HeatFactor.IdValue, q);
          }
          break;
        case ServiceCameraTypes.PowerChamber:
          var batteries = AirComponentProps.Batteries(component);
          // The battery count is the sum over all battery groups, and an empty list gives 0 and so
          // a zero battery-gas flow.
          var batteryCount = batteries.Any() ? batteries.Sum(b => b.BatteryCount) : 0;
          q = 30.0 * batteryCount / 60.0;
          ret.SetFactorQ(BatteryGasFactor.IdValue, q);
          t0 = AirComponentProps.AirTemperature(component);
          if (t0 < 26.0)
          {
            // q is reset because it still holds the battery-gas value set above.
            q = 0.0;
            for (int i = 0; i < batteries.Count; i++)
            {
              var b = batteries[i];
              q += b.AccumulatorCapacity * b.AccumulatorCount * b.BatteryCount;
            }
            q *= 0.0031 / (26.0 - t0) / 60.0;
            ret.SetFactorQ(HeatFactor.IdValue, q);
          }
          break;
      }
      return ret;
    }
  }
}
