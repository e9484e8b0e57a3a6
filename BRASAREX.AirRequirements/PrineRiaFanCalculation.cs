/*
 * Handles auxiliary fans under the PrineRia method by delegating to a FanCalculation set up with
 * no extra air fraction and a factor of 1.3 for combined ventilation. It returns that
 * calculation's result unchanged.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaFanCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == AuxiliaryFan.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
        }

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            var calc = new FanCalculation()
            {
                ExtraQFraction = 0,
                CombinedVentMethodFactor = 1.3
            };
            return calc.Calculate(component, section);

        }
    }
}
