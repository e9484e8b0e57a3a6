using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.EmergencyPlan.Tasks.AirflowStability
{
    /// <summary>
    /// Weight pressure for an airflow-stability run: airways heated by the fire get the natural
    /// draught of their hotter air.
    /// </summary>
    public sealed class FireRibAirWeightPressureCalculateService : IRibAirWeightPressureCalculateService
    {
        /// <summary>
        /// The weight pressure of a run without the fire, plus in a heated airway the natural draught
        /// of its hotter air: (hFrom − hTo)·ρ0·T0·(1/Thot − 1/Tair), temperatures in kelvin. For a
        /// 100 m drop, ρ0 = 1.225 at 15 °C, air at 15 °C and 303.15 °C in the airway: −61.25.
        /// </summary>
        public void AirWeightPressureCalculate(AiredRib rib)
        {
            AirflowCalculationTask.SetRibAirWeightPressure(rib);
            if (rib.IsAtmosphere || rib.CalculatedTemperature <= 0)
                return;

            var options = AirOptions.Default;
            var k = options.AirDensity * Math.Abs(options.AirDensityTemperature - TaskBase.AbsoluteTemperatureZero);
            var airT = (rib.FromNode.AirT + rib.ToNode.AirT) / 2;
            rib.AdditionalPressureDelta += (rib.FromNode.Elevation - rib.ToNode.Elevation) * k *
                                           (1 / Math.Abs(rib.CalculatedTemperature - TaskBase.AbsoluteTemperatureZero) -
                                            1 / Math.Abs(airT - TaskBase.AbsoluteTemperatureZero));
        }
    }
}
