/*
 * Requires 0.1 of air per person and reports it under the O2 factor. For example, 12 people give a
 * Q of 1.2. The section argument is only null-checked.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class PeopleCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == People.IdValue;
        }

        public double Priority => 1;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            var consumption = new AirConsumption();

            var q = AirComponentProps.NumberOfPeople(component) * 0.1;
            consumption.SetFactorQ(O2Factor.IdValue, q);

            return consumption;
        }
    }
}
