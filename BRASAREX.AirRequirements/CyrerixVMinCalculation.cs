/*
 * Sets the minimum-velocity air for a VMin component as a fixed 0.2 times the usable
 * cross-section.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{

    class CyrerixVMinCalculation : IAirComponentCalculation
    {

        public const double VMinValue = 0.2;

        public bool IsApplicable(IAirComponent component) => component.TypeId == VMin.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));

            double q = 0;
            double S_taken = CrossArea(component);
            double V_taken = VMinValue;
            q = S_taken * V_taken;
            AirConsumption consumption = new AirConsumption();
            consumption.SetFactorQ(VMinFactor.IdValue, q);
            return consumption;
        }

        /// <summary>
        /// Takes the full rib cross-section minus the conveyor and support areas from
        /// CyrerixMinerCalculation, floored at 0. S = 12 with 1 and 2 deducted gives 9, so q = 1.8.
        /// </summary>
        internal static double CrossArea(IAirComponent component)
        {
            double S_taken = AirComponentProps.RibCrossSectionArea(component);
            double S_tmp = CyrerixMinerCalculation.ConveyorArea(component) + CyrerixMinerCalculation.SupportArea(component);
            return Math.Max(S_taken - S_tmp, 0);
        }
    }
}
