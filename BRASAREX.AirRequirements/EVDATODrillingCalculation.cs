/*
 * Computes the EVDATO dust requirement for drilling as a base of 7.0 multiplied by water,
 * rig-count and direction coefficients. The product is divided by Bscr - Pm, which is always 6 -
 * 1.8 = 4.2.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
    internal class EVDATODrillingCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) =>
            component.TypeId == Drilling.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");
            
            var result = new AirConsumption();
            var Bscr = 6;
            var Pm = 1.8;
            double Kvl = 1; //контроль нет
            // Irrigation gives 0.5, Strong gives 0.2, and any other value keeps 1.
            switch (AirComponentProps.WaterContent(component))
            {
                case WaterContents.Irrigation:
                    Kvl = 0.5;
                    break;
                case WaterContents.Strong:
                    Kvl = 0.2;
                    break;
            }

            var mp = 7.0;
            var z = AirComponentProps.RigCount(component);
            // Thresholds are checked from the top: one rig or fewer keeps 1, two give 1.7, three
            // give 2.3, and four or more give 2.7.
            double Kz = 1;
            if (z >= 4)
                Kz = 2.7;
            else if (z >= 3)
                Kz = 2.3;
            else if (z >= 2)
                Kz = 1.7;
            double Kn = 1;
            switch (AirComponentProps.DrillingDirection(component))
            {
                case DrillingDirections.Up:
                    Kn = 1.3;
                    break;
                case DrillingDirections.Down:
                    Kn = 0.7;
                    break;
            }

            // For example, Irrigation with three rigs drilling up gives 7 · 0.5 · 2.3 · 1.3 / 4.2
            // ≈ 2.49, which is stored as the dust factor.
            double m = mp * Kvl * Kz * Kn / (Bscr - Pm);

            result.SetFactorQ(DustFactor.IdValue, m);
            return result;
        }
    }
}
