/*
 * Computes a minimum-velocity airflow for VMin components and reports it under the VMin factor.
 * The global calculation method decides the formula. Methods outside the list use a linear term in
 * the rib perimeter, while the listed methods use the square root of the rib cross-section area,
 * weighted by a coefficient chosen from the cross-area type. The section argument is only
 * null-checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class VMinCalculation : IAirComponentCalculation
    {

        #region Для скорости груди забоя

        /// <summary>
        /// Same method list as in MineSectionCalculation. Membership switches Calculate to the
        /// cross-area formula.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid>()
        {
            TalnahskoeMethod.IdValue,
            OctyabrskoeMethod.IdValue,
            Galravex1Method.IdValue,
            GorozubovskoeMethod.IdValue,
            KalargonskoeMethod.IdValue,
        };

        #endregion

        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == VMin.IdValue;
        }

        public double Priority => 1;


        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            if (!_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
                return SimpleCalculate(component, section);

            return TalrifenMethodsCalculate(component, section);
        }

        AirConsumption SimpleCalculate(IAirComponent component, MineSection section)
        {
            var consumption = new AirConsumption();

            var ribPerimeter = AirComponentProps.RibPerimeter(component);
            // Example: a rib perimeter of 20 gives q = 2.
            var q = 0.1 * ribPerimeter;
            consumption.SetFactorQ(VMinFactor.IdValue, q);
            return consumption;
        }

        AirConsumption TalrifenMethodsCalculate(IAirComponent component, MineSection section)
        {
            var consumption = new AirConsumption();

            var ribCrossArea = AirComponentProps.RibCrossSectionArea(component);
            double k = 1;
            var crossAreaType = AirComponentProps.GetCrossAreaType(component);

            // Types 0 to 3 each choose a coefficient, and any other type keeps k = 1.
            switch (crossAreaType)
            {
                case 0: k = 3.77; break;
                case 1: k = 4; break;
                case 2: k = 4.04; break;
                case 3: k = 3.54; break;
            }

            // Example: an area of 16 with type 1 gives 0.1 * 4 * 4 = 1.6.
            var q = 0.1 * k * Math.Sqrt(ribCrossArea);
            consumption.SetFactorQ(VMinFactor.IdValue, q);
            return consumption;
        }



    }
}
