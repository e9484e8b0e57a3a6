/*
 * Computes the air volume needed to clear blasting fumes for one component when the PrineRia
 * method is selected. IsApplicable checks both the component's type and the shared
 * AirService.Default.MethodId, so the outcome depends on that global setting as well as on the
 * component. Calculate picks one public static formula by blasting type, and for horizontal stopes
 * also by stope vent method, then writes that single value to both CO and NOx. Every formula reads
 * its inputs through AirComponentProps and divides by the vent period scaled by 60. Two formulas
 * look up coefficients in the static interpolation tables at the end.
 */
using System;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.AirRequirements.AirComponentProps;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// The class holds no instance state, only the static tables, so one instance can serve any
    /// component.
    /// </summary>
    internal class PrineRiaBlastingCalculation : IAirComponentCalculation
    {

        public bool IsApplicable(IAirComponent component)
        {
            // Both conditions must hold, so changing AirService.Default.MethodId away from
            // PrineRia turns this calculation off for every blasting component.
            return component.TypeId == Blasting.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
        }

        public double Priority => 2;

        

        /// <summary>
        /// Blasting air under the PrineRia method. One volume goes to both CO and NOx; an unmatched
        /// blasting type or stope vent method leaves it at 0.
        /// </summary>
        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));
            AirConsumption result = new AirConsumption();
            double cpx = 0;
            // Horizontal stopes need a second choice, the stope vent method, before a formula is
            // picked; the other blasting types each map straight to one formula.
            switch (AirComponentProps.BlastingType(component))
            {
                case BlastingTypes.HorizontalStope:
                    switch (AirComponentProps.StopeVentMethod(component))
                    {
                        case StopeVentMethods.Force:
                            cpx = ForceFanHorizontalStope(component);
                            break;
                        case StopeVentMethods.Exhaust:
                            cpx = ExhaustFanHorizontalStope(component);
                            break;
                        case StopeVentMethods.Combined:
                            cpx = CombinedFanHorizontalStope(component);
                            break;
                    }
                    break;
                case BlastingTypes.RaiseStope:
                    cpx = RaiseStope(component);
                    break;
                case BlastingTypes.FrontOreDischarge:
                    cpx = FrontOreDischarge(component);
                    break;
                case BlastingTypes.SecondaryBreakage:
                    cpx = SecondaryBreakage(component);
                    break;
            }

            result.SetFactorQ(COFactor.IdValue, cpx);
            result.SetFactorQ(NOxFactor.IdValue, cpx);
            return result;
        }

        public static double ForceFanHorizontalStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var mass = AirComponentProps.ExplosiveMass(component); // масса ВВ, кг
            var factor = AirComponentProps.ExplosiveFumes(component); // газовый фактор ВВ
            var s = AirComponentProps.RibCrossSectionArea(component); // площадь кэмеры
            var l = AirComponentProps.RibLength(component); // длина кэмеры
            // VentPeriod is scaled by 60 before use. For example, 30 gives vp = 1800, and the
            // result is divided by this vp.
            var vp = AirComponentProps.VentPeriod(component) * 60; // время проветривания
            var ki = AirComponentProps.Leakage(component); // коэффициент подсоса воздуха
            var l1 = AirComponentProps.ForceFanStopeFaceToDuctL(component); // l - расстояние от забоя камеры до осевого вентилятора
            var d = AirComponentProps.ForceFanDuctDiameter(component); // d - диаметр вентилятора (трубопровода)
            // The diameter used in the ratio key is enlarged by location: Center multiplies it by
            // 1.5, Corner by 2, and any other location leaves it as read. For example, d = 0.6 at
            // a corner becomes 1.2, so l1 = 6 gives a key of 5.0, which falls between the 4.80 and
            // 5.40 rows of _turbulenceValues.
            switch (AirComponentProps.DuctLocation(component))
            {
                case DuctLocations.Center:
                    d *= 1.5;
                    break;
                case DuctLocations.Corner:
                    d *= 2;
                    break;
            }
            var k = _turbulenceValues.Value(l1 / d); // коэффициент турбулентности Таблица 12.1
            // lmax is built from charge, fumes, turbulence factor and area, and is divided by the
            // leakage squared. A ki of 1.2 therefore divides the cap by 1.44.
            var lmax = 13.1 * mass * factor * k / s / ki / ki; // максимальная длина возможного загазирования камеры
            // The chamber length used below never exceeds lmax, so a long chamber with a small
            // charge is sized by lmax rather than by its full length.
            l = Math.Min(l, lmax);
            // The volume grows with the cube root of (s·l) squared. Doubling the capped length
            // therefore raises the result by 2^(2/3), about 1.59.
            return 2.3 / vp * Math.Pow(mass * factor * Math.Pow(s * l, 2), 1.0 / 3); // объем требуемого воздуха
        }

        public static double ExhaustFanHorizontalStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var mass = AirComponentProps.ExplosiveMass(component); // масса ВВ, кг
            var factor = AirComponentProps.ExplosiveFumes(component); // газовый фактор ВВ
            var s = AirComponentProps.RibCrossSectionArea(component); // площадь камеры
            var vp = AirComponentProps.VentPeriod(component) * 60; // время проветривания
            var v = AirComponentProps.StopeFaceMovement(component); // скорость перемещения забоя
            var grd = AirComponentProps.RockDensity(component); // плотность полезного ископаемого
            // g is an intermediate built from charge mass over rock density, face advance and the
            // square root of the area. It then takes the place the length has in the combined
            // formula, so both formulas share the same 2.8 / vp square-root shape.
            var g = 20000 * mass / grd / v / Math.Sqrt(s); // расход воздуха для удержания фронта в камере
            return 2.8 / vp * Math.Sqrt(mass * factor * s * g); // объём требуемого воздуха
        }

        public static double CombinedFanHorizontalStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var mass = AirComponentProps.ExplosiveMass(component); // масса ВВ, кг
            var factor = AirComponentProps.ExplosiveFumes(component); // газовый фактор ВВ
            var s = AirComponentProps.RibCrossSectionArea(component); // площадь камеры
            // Unlike the force-fan case, this formula reads the exhaust-side distance and uses it
            // directly as the length, with no cap and no table lookup.
            var l = AirComponentProps.ExhaustFanStopeFaceToDuctL(component); // l - расстояние от забоя камеры до осевого вентилятора
            var vp = AirComponentProps.VentPeriod(component) * 60; // время проветривания
            return  2.8 / vp * Math.Sqrt(mass * factor * s * l); // объём требуемого воздуха
        }

        public static double FrontOreDischarge(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var mass = AirComponentProps.ExplosiveMass(component);
            var vp = AirComponentProps.VentPeriod(component) * 60; // время проветривания
            var v = AirComponentProps.TotalVolume(component);

            // Example: mass 100, v 1000 and vp 1800 give 1.8 · 1000 / 1800 = 1.0, times
            // (log10(0.4) + 2.17) ≈ 1.772. When 4·mass/v is small enough that the log term drops
            // below -2.17, the product turns negative and Max returns 0. A mass of 0 makes the log
            // negative infinity, which also ends at 0.
            return Math.Max(1.8 * v / vp * (Math.Log10(4 * mass / v) + 2.17), 0); // объём требуемого воздуха
        }

        public static double SecondaryBreakage(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var mass = AirComponentProps.ExplosiveMass(component);
            var vp = AirComponentProps.VentPeriod(component) * 60; // время проветривания
            double result = 0;
            // Open headings use a logarithmic formula over the gassed volume, with the fumes
            // factor divided by 1000. Blind headings use a cube-root formula over length and area
            // that does not read the fumes factor at all.
            if (!AirComponentProps.BlindHeading(component))
            {
                var factor = AirComponentProps.ExplosiveFumes(component) / 1000;
                var vm = AirComponentProps.RibVolume(component); // объем загазирования
                result = 2.16 * vm / vp * Math.Log10(4800 * mass * factor / vm + 0.62); // объём требуемого воздуха
            }
            else
            {
                var l = AirComponentProps.RibLength(component);
                var s = AirComponentProps.RibCrossSectionArea(component);
                result = 7.8 / vp * Math.Pow(mass * Math.Pow(l * s, 2), 1.0 / 3); // объём требуемого воздуха
            }

            // The clamp matters for the log branch, which goes negative whenever
            // 4800·mass·factor/vm + 0.62 is below 1.
            return Math.Max(result, 0);
        }

        public static double RaiseStope(IAirComponent component)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            var mass = AirComponentProps.ExplosiveMass(component); // масса ВВ, кг
            var s = AirComponentProps.RibCrossSectionArea(component); // площадь кэмеры
            var h = AirComponentProps.Height(component); // высоты подэтажа (высота камеры)
            var vp = AirComponentProps.VentPeriod(component) * 60; // время проветривания
            var construction = AirComponentProps.RaiseConstruction(component); // выбранный способ проходки восстающего
            double result = 0.0; // объём требуемого воздуха
            // Modern drilling rigs use a separate formula that reads neither s nor the raise vent
            // method. The other construction methods scale one square-root formula by two
            // coefficients.
            if (construction == RaiseConstructionMethods.ModernDrillingRig)
            {
                // Capping h at 400 keeps the divisor 2 − 0.0042·h at or above 0.32 (2 − 1.68), so
                // it never reaches 0 or turns negative for large heights.
                h = Math.Min(h, 400.0);
                result = 700 * Math.Sqrt(mass) / vp / (2 - 0.0042 * h);
            }
            else
            {
                double k1 = 1;
                // k1 comes from a height table for the usual method or the old rig. Any other
                // construction keeps k1 = 1.
                if (construction == RaiseConstructionMethods.UsualMethod)
                    k1 = _raiseK1UsualMethod.Value(h);
                else if (construction == RaiseConstructionMethods.OldDrillingRig)
                    k1 = _raiseK1Rig.Value(h);
                double k2 = 1;
                // The vent method scales the result directly. For example, exhausting through a
                // hole needs 0.4 of the duct figure, and an unmatched method keeps k2 = 1.
                switch (AirComponentProps.RaiseVentMethod(component))
                {
                    case RaiseVentMethods.ForcingAirThroughDuct:
                        k2 = 1;
                        break;
                    case RaiseVentMethods.AirWaterMixture:
                        k2 = 0.44;
                        break;
                    case RaiseVentMethods.ExhaustingAirThroughHole:
                        k2 = 0.4;
                        break;
                }
                // Example: with k1 = 0.85, k2 = 1, mass 50, s 4, h 40 and vp 1800, the result is
                // 21.4 · 0.85 / 1800 · sqrt(8000) ≈ 0.0101 · 89.4 ≈ 0.90.
                result = 21.4 * k1 * k2 / vp * Math.Sqrt(mass * s * h);

            }

            return Math.Max(result, 0);
        }

        /// <summary>
        /// Keyed by l1 / effective duct diameter, giving the turbulence factor k.
        /// </summary>
        private static ValueInterpolator _turbulenceValues = new ValueInterpolator(
            Tuple.Create(3.22, 0.25),
            Tuple.Create(3.57, 0.26),
            Tuple.Create(3.93, 0.28),
            Tuple.Create(4.28, 0.28),
            Tuple.Create(4.80, 0.30),
            Tuple.Create(5.40, 0.33),
            Tuple.Create(6.35, 0.40),
            Tuple.Create(7.72, 0.46),
            Tuple.Create(9.60, 0.53),
            Tuple.Create(12.1, 0.60),
            Tuple.Create(15.8, 0.67),
            Tuple.Create(21.85, 0.74),
            Tuple.Create(30.80, 0.81),
            Tuple.Create(48.10, 0.87)
        );

        /// <summary>
        /// This table gives k1 by raise height for the usual method; its keys run from 20 to 70 and
        /// its values rise to 1.0.
        /// </summary>
        private static ValueInterpolator _raiseK1UsualMethod = new ValueInterpolator(
            Tuple.Create(20.0, 0.47),
            Tuple.Create(30.0, 0.72),
            Tuple.Create(40.0, 0.85),
            Tuple.Create(50.0, 0.94),
            Tuple.Create(60.0, 0.98),
            Tuple.Create(70.0, 1.0)
        );
        /// <summary>
        /// This table uses the same height key for the old drilling rig, reaching further (to 120)
        /// with lower values at each shared height.
        /// </summary>
        private static ValueInterpolator _raiseK1Rig = new ValueInterpolator(
            Tuple.Create(20.0, 0.25),
            Tuple.Create(30.0, 0.38),
            Tuple.Create(40.0, 0.50),
            Tuple.Create(50.0, 0.57),
            Tuple.Create(60.0, 0.64),
            Tuple.Create(70.0, 0.68),
            Tuple.Create(80.0, 0.70),
            Tuple.Create(90.0, 0.73),
            Tuple.Create(100.0, 0.76),
            Tuple.Create(110.0, 0.78),
            Tuple.Create(120.0, 0.80)
        );
    }
}
