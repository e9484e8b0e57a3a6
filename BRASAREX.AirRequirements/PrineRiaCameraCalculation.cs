/*
 * Estimates the air needed for a camera component under the PrineRia method from its rib volume
 * alone, and stores the result only as the O2 factor. Whether it applies also depends on the
 * global AirService.Default.MethodId.
 */
using BRASAREX.WelmeRen.Common;
using System;
using static BRASAREX.AirRequirements.AirComponentProps;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Расчет потребности воздуха для камеры.
    /// </summary>
    internal class PrineRiaCameraCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == Camera.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
        }

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));
            var result = new AirConsumption();
            var vk = AirComponentProps.RibVolume(component);
            // The rib volume is multiplied by 4 and divided by 3600. For example, vk = 900 gives
            // q1 = 1.0.
            var q1 = 4 * vk / 3600;
            result.SetFactorQ(O2Factor.IdValue, q1);
            return result; // объём требуемого воздуха
        }

    }
}
