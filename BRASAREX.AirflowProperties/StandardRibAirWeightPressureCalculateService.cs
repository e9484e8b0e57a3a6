/*
 * Computes a rib's weight pressure from the elevations of its ends and their mean temperature, and
 * stores it in AdditionalPressureDelta.
 */
using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Сервис расчёта весового напора.
    /// </summary>
    public sealed class StandardRibAirWeightPressureCalculateService : IRibAirWeightPressureCalculateService
    {
        private const double AbsoluteTemperatureZero = -273.15;

        /// <summary>
        /// Рассчитывает весовой напор ветви.
        /// </summary>
        /// <param name="rib">Ветвь, для которой надо выполнить расчёт.</param>
        public void AirWeightPressureCalculate(AiredRib rib)
        {
            if (Math.Abs(rib.Length) < 0.00001)
                return;

            double tdensity = AirOptions.Default.AirDensity;
            double densityAbsT = Math.Abs(AirOptions.Default.AirDensityTemperature - AbsoluteTemperatureZero);

            var from = rib.FromNode;
            var to = rib.ToNode;

            double ahs = from.Elevation;
            double ahf = to.Elevation;
            double avtemp = Math.Abs((from.AirT + to.AirT)/2 - AbsoluteTemperatureZero);
            // Reference density is scaled by the ratio of absolute temperatures. For example,
            // density 1.2 at 20°C with ends at 10°C and 30°C gives a mean of 293.15 K, so t is
            // 1.2. Elevations 100 and 50 then give p = 50 × 1.2 = 60. Zero-length ribs are left
            // unchanged.
            double t = tdensity*(densityAbsT/avtemp);
            double p = (ahs - ahf)*t;
            rib.AdditionalPressureDelta = p;
        }
    }
}
