/*
 * Computes the EVDATO oxygen requirement for a camera component as four times the rib volume
 * divided by 3600, so a volume of 900 gives 1.0; only the O2 factor is set.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
    internal class EVDATOCameraCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) =>
            component.TypeId == Camera.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            var result = new AirConsumption();

            // S holds the rib volume here, not an area.
            var S = AirComponentProps.RibVolume(component);
            var q = 4 * S / 3600;
            result.SetFactorQ(O2Factor.IdValue, q);
            return result;
        }
    }
}
