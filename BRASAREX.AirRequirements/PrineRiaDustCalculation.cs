/*
 * Gives each Dust component, while PrineRia is the current method, one dust air rate that is
 * proportional to its cross-section area.
 */
using BRASAREX.WelmeRen.Common;
using System;
using static BRASAREX.AirRequirements.AirComponentProps;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaDustCalculation : IAirComponentCalculation
    {

        public bool IsApplicable(IAirComponent component)
        {
            // The method test reads the shared AirService.Default, so whether this applies follows
            // that service-wide setting and not just the component.
            return component.TypeId == Dust.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
        }

        public double Priority => 2;

        /// <summary>
        /// Dust air as a per-area rate: 0.25·s for blind headings narrower than 5, otherwise
        /// 0.15·s. Example: s = 12 blind and 4 wide gives 3.
        /// </summary>
        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));
            var result = new AirConsumption();
            // The area is not checked, so a zero or negative area passes straight through to the
            // rate.
            var s = AirComponentProps.RibCrossSectionArea(component); //- площадь сечения ходка, м2
            double u = 0;
            if (AirComponentProps.BlindHeading(component))
            {
                // A width of exactly 5 already takes the lower 0.15 rate, the same as any heading
                // that is not blind.
                if (AirComponentProps.RibWidth(component) < 5)
                    u = 0.25 * s;
                else
                    u = 0.15 * s;
            }
            else
                u = 0.15 * s;

            result.SetFactorQ(DustFactor.IdValue, u);
            return result;

        }
    }
}
