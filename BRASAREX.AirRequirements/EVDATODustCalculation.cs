/*
 * Computes the EVDATO dust requirement as a fraction of the rib cross-section area: 0.25 for blind
 * headings narrower than 5, otherwise 0.15.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
    internal class EVDATODustCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) =>
            component.TypeId == Dust.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            var result = new AirConsumption();

            double S = AirComponentProps.RibCrossSectionArea(component);
            double q = 0;
            // With S = 12, a blind heading 4 wide gives 3.0, while a wider blind heading or any
            // open working gives 1.8; a width of exactly 5 already takes 0.15.
            if (AirComponentProps.BlindHeading(component))
            {
                if (AirComponentProps.RibWidth(component) < 5)
                    q = 0.25 * S;
                else
                    q = 0.15 * S;
            }
            else
                q = 0.15 * S;

            result.SetFactorQ(DustFactor.IdValue, q);
            return result;
        }
    }
}
