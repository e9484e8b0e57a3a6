/*
 * Delegates the EVDATO auxiliary-fan requirement to the shared FanCalculation, configured with no
 * extra flow fraction and a combined-ventilation factor of 1.3, so all formula work happens there.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EVDATOFanCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) =>
            component.TypeId == AuxiliaryFan.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            return new FanCalculation { ExtraQFraction = 0, CombinedVentMethodFactor = 1.3 }.Calculate(component, section);
        }
    }
}
