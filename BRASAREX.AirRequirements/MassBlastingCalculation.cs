/*
 * Computes the airflow needed to clear blasting fumes for mass-blasting components and reports it
 * under the NOx factor. The explosive mass is first cut to an effective charge by a coefficient
 * that depends on the mining method and, within it, on contact surfaces, deep holes, the
 * rib-to-charge ratio or several levels. That charge, the fume yield, the total volume and the
 * vent period then feed one square-root formula. All inputs are read through AirComponentProps,
 * and the section argument is only null-checked.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class MassBlastingCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == MassBlasting.IdValue;
        }


        /// <summary>
        /// ComponentCalculation picks the applicable calculation with the highest Priority, so any
        /// other calculation for this type needs a higher value to replace this one.
        /// </summary>
        public double Priority => 1;


        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            var totalVolume = AirComponentProps.TotalVolume(component, 10000);
            var fumes = AirComponentProps.ExplosiveFumes(component);
            var explosive = AirComponentProps.ExplosiveMass(component);
            var surfaces = AirComponentProps.ContactSurfaces(component);
            var method = AirComponentProps.MiningMethod(component);

            // l starts as the full explosive mass. A method not listed below, or a surface value
            // that no branch matches, leaves it unscaled.
            var l = explosive;

            switch (method)
            {
                case MiningMethods.SublevelCaving:
                    var deep = AirComponentProps.DeepHoles(component);
                    if (deep == false)
                    {
                        // Example: 100 of explosive, shallow holes and a Top surface gives l =
                        // 19.3. Any other surface gives 14.2.
                        if (surfaces == ContactSurfaces.Top || surfaces == ContactSurfaces.TopAndOneSide) l *= 0.193;
                        else l *= 0.142;
                    }
                    else
                    {
                        if (surfaces == ContactSurfaces.Top) l *= 0.085;
                        else if (surfaces == ContactSurfaces.TopAndOneSide) l *= 0.058;
                        else if (surfaces == ContactSurfaces.TopAndSeveralSides) l *= 0.047;
                    }
                    break;
                case MiningMethods.LevelCaving:
                    if (surfaces == ContactSurfaces.Top) l *= 0.157;
                    else if (surfaces == ContactSurfaces.TopAndOneSide) l *= 0.125;
                    else if (surfaces == ContactSurfaces.TopAndSeveralSides) l *= 0.115;
                    break;
                case MiningMethods.Room:
                case MiningMethods.RoomAndPillar:
                    // The rib value is divided by the charge, so the coefficient follows rib size
                    // per unit of explosive. For example, a ratio of 12 gives 0.3, 5 gives 0.25
                    // and 2 gives 0.175.
                    var ribArea = AirComponentProps.RibVolume(component);
                    var ribSurface = ribArea / explosive;
                    if (ribSurface > 10) l *= 0.3;
                    else if (ribSurface >= 3) l *= 0.25;
                    else l *= 0.175;
                    break;
                case MiningMethods.PillarExtraction:
                    var severalLevels = AirComponentProps.SeveralLevels(component);
                    if (severalLevels) l *= 0.124;
                    else l *= 0.095;
                    break;
                case MiningMethods.Longwall:
                    // Longwall zeroes the charge, so the square root below and the returned Q are
                    // both 0.
                    l = 0;
                    break;
            }

            // x adds 1% of the fume quantity (l * fumes) to the volume computed with the 10000
            // argument.
            var x = totalVolume + (0.01 * l * fumes);
            var t = AirComponentProps.VentPeriod(component);

            // Example: l = 10, fumes = 40 and a volume of 1000 give x = 1004. The root of 10 * 40
            // * 1004 is about 633.7, and with t = 4 this gives q of about 10.56.
            var q = (4 / t) * Math.Sqrt(l * fumes * x) / 60;

            var consumption = new AirConsumption();
            consumption.SetFactorQ(NOxFactor.IdValue, q);

            return consumption;
        }
    }
}
