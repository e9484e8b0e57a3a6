/*
 * Computes the fresh-air requirement after blasting under the EVDATO method. Calculate picks one
 * of the public static formula methods by blasting type, and for horizontal stopes also by stope
 * ventilation method. It then stores the single result as both the CO and the NOx requirement.
 * Every formula reads its inputs through AirComponentProps and multiplies the ventilation period
 * by 60, so a period of 30 gives t = 1800. Three static interpolation tables, built once for the
 * type, supply coefficients for the force-fan stope formula and the raise formula.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;

namespace BRASAREX.AirRequirements
{
    internal class EVDATOBlastingCalculation : IAirComponentCalculation
    {
        /// <summary>
        /// Matches only when the component is a blasting component and the globally selected
        /// method, read from AirService.Default, is EVDATO, so changing that shared setting
        /// switches every EVDATO calculation at once.
        /// </summary>
        public bool IsApplicable(IAirComponent component) => 
            component.TypeId == Blasting.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;
        public double Priority => 2;


        /// <summary>
        /// Maps the ratio I / d from ForceFanHorizontalStope to the coefficient un; keys rise from
        /// 3.22 to 48.1.
        /// </summary>
        private static ValueInterpolator _turbulenceValues = new ValueInterpolator(new[]
        {
            Tuple.Create(3.22, 0.25),
            Tuple.Create(3.57, 0.26),
            Tuple.Create(3.93, 0.28),
            Tuple.Create(4.28, 0.28),
            Tuple.Create(4.8, 0.3),
            Tuple.Create(5.4, 0.33),
            Tuple.Create(6.35, 0.4),
            Tuple.Create(7.72, 0.46),
            Tuple.Create(9.6, 0.53),
            Tuple.Create(12.1, 0.6),
            Tuple.Create(15.8, 0.67),
            Tuple.Create(21.85, 0.74),
            Tuple.Create(30.8, 0.81),
            Tuple.Create(48.1, 0.87),
        });
        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            var result = new AirConsumption();
            double q = 0;
            // A blasting type or stope vent method not listed below leaves q at 0, so a result is
            // still returned, with zero CO and NOx requirements.
            switch (AirComponentProps.BlastingType(component))
            {
                case BlastingTypes.HorizontalStope:
                    switch (AirComponentProps.StopeVentMethod(component))
                    {
                        case StopeVentMethods.Force:
                            q = ForceFanHorizontalStope(component);
                            break;
                        case StopeVentMethods.Exhaust:
                            q = ExhaustFanHorizontalStope(component);
                            break;
                        case StopeVentMethods.Combined:
                            q = CombinedFanHorizontalStope(component);
                            break;
                    }
                    break;
                case BlastingTypes.RaiseStope:
                    q = RaiseStope(component);
                    break;
                case BlastingTypes.FrontOreDischarge:
                    q = FrontOreDischarge(component);
                    break;
                case BlastingTypes.SecondaryBreakage:
                    q = SecondaryBreakage(component);
                    break;
            }
            result.SetFactorQ(COFactor.IdValue, q);
            result.SetFactorQ(NOxFactor.IdValue, q);
            return result;
        }

        public static double ForceFanHorizontalStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var m = AirComponentProps.ExplosiveMass(component);
            var k = AirComponentProps.ExplosiveFumes(component);
            var S = AirComponentProps.RibCrossSectionArea(component);

            var l = AirComponentProps.RibLength(component);
            var t = AirComponentProps.VentPeriod(component) * 60;

            var c2 = AirComponentProps.Leakage(component);
            var I = AirComponentProps.ForceFanStopeFaceToDuctL(component);
            var d = AirComponentProps.ForceFanDuctDiameter(component);
            // The duct diameter is widened before the ratio lookup: 1.5 times for a centre duct,
            // twice for a corner duct, unchanged otherwise. For example, d = 0.8 at the centre
            // becomes 1.2, so I = 6 gives I / d = 5.
            switch (AirComponentProps.DuctLocation(component))
            {
                case DuctLocations.Center:
                    d *= 1.5;
                    break;
                case DuctLocations.Corner:
                    d *= 2;
                    break;
            }
            var un = _turbulenceValues.Value(I / d);

            double q;

            // Ll is a length limit from the charge, fumes, un, area and leakage, and the rib
            // length is replaced by it when shorter, so l never exceeds Ll.
            var Ll = 13.1 * m * k * un / (S * c2 * c2);
            l = Math.Min(l, Ll);

            q = 2.3 / t * Math.Pow(m * k * Math.Pow(S * l, 2), 1 / 3.0);

            return q;
        }

        public static double ExhaustFanHorizontalStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var m = AirComponentProps.ExplosiveMass(component);
            var k = AirComponentProps.ExplosiveFumes(component);
            var S = AirComponentProps.RibCrossSectionArea(component);
            var t = AirComponentProps.VentPeriod(component) * 60;

            var v = AirComponentProps.StopeFaceMovement(component);
            var p = AirComponentProps.RockDensity(component);

            // q1 combines charge mass, rock density p, face movement v and the square root of the
            // area, and q grows with the square root of q1.
            var q1 = 20000 * m / p / v / Math.Sqrt(S);
            
            double q;
            q = 2.8 / t * Math.Sqrt(m * k * S * q1);

            return q;
        }

        public static double CombinedFanHorizontalStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var m = AirComponentProps.ExplosiveMass(component);
            var k = AirComponentProps.ExplosiveFumes(component);
            var S = AirComponentProps.RibCrossSectionArea(component);
            // The exhaust-fan face-to-duct distance takes the place of q1 from the exhaust-only
            // formula, with the same 2.8 coefficient.
            var d = AirComponentProps.ExhaustFanStopeFaceToDuctL(component);

            var t = AirComponentProps.VentPeriod(component) * 60;

            double q;
            q = 2.8 / t * Math.Sqrt(m * k * S * d);

            return q;
        }

        public static double FrontOreDischarge(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var m = AirComponentProps.ExplosiveMass(component);
            var t = AirComponentProps.VentPeriod(component) * 60;

            var v = AirComponentProps.TotalVolume(component, 10000);

            // The result is clamped at zero because the log term goes negative when 4·m / v is
            // small. For example, 4·m / v = 0.001 gives log10 = -3, and -3 + 2.17 = -0.83, so q
            // becomes 0.
            var q = Math.Max(1.8 * v / t * (Math.Log10((4 * m / v)) + 2.17), 0);

            return q;
        }

        public static double SecondaryBreakage(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var m = AirComponentProps.ExplosiveMass(component);
            var t = AirComponentProps.VentPeriod(component) * 60;

            double q = 0;
            // Open workings use the logarithmic formula on the rib volume with fumes divided by
            // 1000. Blind headings use the cube-root formula on rib length and area instead, with
            // no fumes term.
            if (!AirComponentProps.BlindHeading(component))
            {
                var a = AirComponentProps.ExplosiveFumes(component) / 1000;
                var v = AirComponentProps.RibVolume(component);

                q = 2.16 * v / t * Math.Log10(4800 * m * a / v + 0.62);
            }
            else
            {
                var l = AirComponentProps.RibLength(component);
                var S = AirComponentProps.RibCrossSectionArea(component);

                q = 7.8 / t * Math.Pow(m * Math.Pow(l * S, 2), 1 / 3.0);
            }
            // This matters for the open-working branch, whose log is negative when its argument is
            // below 1.
            q = Math.Max(q, 0);
            return q;
        }

        /// <summary>
        /// Height-keyed k1 coefficients for the usual construction method, rising from 0.47 at 20
        /// to 1.0 at 70.
        /// </summary>
        static ValueInterpolator _raiseK1UsualMethod = new ValueInterpolator(new[]
        {
            Tuple.Create(20.0, 0.47),
            Tuple.Create(30.0, 0.72),
            Tuple.Create(40.0, 0.85),
            Tuple.Create(50.0, 0.94),
            Tuple.Create(60.0, 0.98),
            Tuple.Create(70.0, 1.0),
        });

        /// <summary>
        /// Height-keyed k1 coefficients for the old drilling rig, rising from 0.25 at 20 to 0.8 at
        /// 120.
        /// </summary>
        static ValueInterpolator _raiseK1Rig = new ValueInterpolator(new[]
        {
            Tuple.Create(20.0, 0.25),
            Tuple.Create(30.0, 0.38),
            Tuple.Create(40.0, 0.5),
            Tuple.Create(50.0, 0.57),
            Tuple.Create(60.0, 0.64),
            Tuple.Create(70.0, 0.68),
            Tuple.Create(80.0, 0.7),
            Tuple.Create(90.0, 0.73),
            Tuple.Create(100.0, 0.76),
            Tuple.Create(110.0, 0.78),
            Tuple.Create(120.0, 0.8),
        });

        public static double RaiseStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException("component");

            var m = AirComponentProps.ExplosiveMass(component);
            var S = AirComponentProps.RibCrossSectionArea(component);
            var h = AirComponentProps.Height(component);
            var t = AirComponentProps.VentPeriod(component) * 60;

            var rc = AirComponentProps.RaiseConstruction(component);

            double q = 0;
            // The modern rig has its own formula and uses neither S, k1 nor k5.
            if (rc == RaiseConstructionMethods.ModernDrillingRig)
            {
                // Capping h at 400 keeps the divisor 2 - 0.0042·h positive: at 400 it is 0.32,
                // while a height near 476 would make it zero and larger heights negative.
                h = Math.Min(h, 400);
                q = 700 *  Math.Sqrt(m) / t / (2 - 0.0042 * h);
            }
            else
            {
                double k1 = 1;
                // Only the usual method and the old rig look up k1; any other construction keeps
                // k1 = 1.
                switch(rc)
                {
                    case RaiseConstructionMethods.UsualMethod:
                        k1 = _raiseK1UsualMethod.Value(h);
                        break;
                    case RaiseConstructionMethods.OldDrillingRig:
                        k1 = _raiseK1Rig.Value(h);
                        break;
                }

                double k5 = 1;
                // An unlisted ventilation method keeps k5 = 1, the same as forcing air through a
                // duct.
                switch (AirComponentProps.RaiseVentMethod(component))
                {
                    case RaiseVentMethods.ForcingAirThroughDuct:
                        k5 = 1.0;
                        break;
                    case RaiseVentMethods.AirWaterMixture:
                        k5 = 0.44;
                        break;
                    case RaiseVentMethods.ExhaustingAirThroughHole:
                        k5 = 0.4;
                        break;
                }

                q = 21.4 * k1 * k5/ t * Math.Sqrt(m * S * h);
            }
            q = Math.Max(q, 0);
            return q;
        }
    }
}
