/*
 * Works out how much air one blasting component needs under a single calculation method and
 * records the figure for carbon monoxide and for nitrogen oxides. IsApplicable accepts a component
 * only when its type id matches and the method read through AirService.Default is this one, so the
 * answer depends on that shared setting as well as on the component. Calculate reads the
 * component's properties, picks a divisor from the ore type, then branches on the rib type to get
 * two coefficients and a gas volume. In the dead-end branch the coefficients come from
 * GetCoefficientOne and GetCoefficientTwo, which walk piecewise-linear tables keyed by power
 * output and length and use LinearInterpolation for every value between nodes. A log-ratio formula
 * combines these values, the result is divided by 60, and the class keeps no fields, so each call
 * builds and returns a fresh AirConsumption.
 */
namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora.Components
{
    using BRASAREX.AirRequirements;
    using BRASAREX.AirRequirements.VolumeWeight;
    using System;

    /// <summary>
    /// Method: Dalnora
    /// Object:  Blasting
    /// </summary>
    internal sealed class DalnoraBlastingCalculation : IAirComponentCalculation
    {
        /// <summary>
        /// The constant priority lets this calculation be ranked against other
        /// IAirComponentCalculation implementations that also accept the component.
        /// </summary>
        public double Priority
        {
            // The value is a literal, so it is the same for every component and for every active
            // method. Changing it changes this class's rank only relative to the other
            // implementations.
            get => 1.0;
        }

        /// <summary>
        /// The constructor takes no arguments and sets nothing because the class has no fields. Any
        /// two instances behave alike, and results depend only on the arguments, on what
        /// AirComponentProps returns and, for IsApplicable, on AirService.Default.
        /// </summary>
        public DalnoraBlastingCalculation() { }

        /// <summary>
        /// Both conditions must hold. The component must be of the blasting type, and the globally
        /// selected method in AirService.Default must be this one. So the same component gives a
        /// different answer when the active method changes.
        /// </summary>
        public bool IsApplicable(IAirComponent component)
        {
            // The && short-circuits, so AirService.Default is read only after the type id has
            // matched. The test works on ids alone, so any component whose TypeId equals
            // Blasting.IdValue is accepted, whatever its concrete class.
            return (component.TypeId == Blasting.IdValue &&
                AirService.Default.MethodId == DalnoraMethod.IdValue);
        }

        /// <summary>
        /// Builds the blasting airflow for one component. The same value goes to both the carbon
        /// monoxide and the nitrogen oxides factors. The section argument is only checked for null;
        /// nothing else reads it. Range errors from the coefficient tables can only come through
        /// the dead-end branch, because only that branch calls them.
        /// </summary>
        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            // Both null checks run before any property is read, so a null argument throws before
            // AirConsumption is created or any table is consulted. The component is checked first,
            // so when both arguments are null the exception names component.
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            // One object is created for each call, and it is the object returned at the end. This
            // method writes only the two factor values set below into it.
            var airConsumption = new AirConsumption();

            // Every input is read before the rib type is known. The through branch never uses
            // length or power output, and the dead-end branch never uses mass, except in the
            // concentration below.
            var length = AirComponentProps.GetLengthBlastingDalnora(component);
            // The cross-section enters the gas volume in both branches. The volume divides the
            // mass in the starting concentration and also multiplies the final result, so the
            // section affects the airflow twice and in opposite directions.
            var sectionDalnora = AirComponentProps.GetSectionBlastingDalnora(component);
            // Only the runtime type of this value matters. The switch below tests it against two
            // type patterns and never reads any of its members.
            var ribTypeDalnora = AirComponentProps.GetRibTypeBlastingDalnora(component);
            // Power output feeds only the two table lookups, where it must lie in (0, 100]. Every
            // value from 8 to 100 gives the same coefficients, so power 8 and power 40 yield
            // identical airflow.
            var powerOutputDalnora = AirComponentProps.GetPowerOutputBlastingDalnora(component);
            // The ore type is compared only against CarnalliteBlastingDalnoraOreType below, so any
            // other ore type object gives the same result as null.
            var oreTypeTypeDalnora = AirComponentProps.GetOreTypeTypeBlastingDalnora(component);
            // In the through branch, mass also sets the gas volume, so it appears on both sides of
            // the concentration ratio. With section 12, mass 10 gives 40 / 249.6 ≈ 0.160, and mass
            // 100 gives 400 / 336 ≈ 1.19.
            var massDalnora = AirComponentProps.GetMassBlastingDalnora(component);

            // This is the threshold concentration. The log ratio below is taken against it, and
            // any starting concentration at or under it yields zero airflow.
            var initialConcentration = 0.008;

            // These zeros remain only when the rib type matches neither case, because each case
            // assigns all three values before its break.
            var coefficientOne = 0.0;
            var coefficientTwo = 0.0;
            var explosiveGasesVolume = 0.0;

            // The divisor is 50 for carnallite ore and 30 for every other ore type, including a
            // null ore type. A larger divisor lowers the airflow for the same gas volume.
            int ves;
            // With every other input the same, a divisor of 50 gives three fifths of the result
            // that 30 gives. The dead-end example worked below, 32.8 with divisor 30, would be
            // about 19.7 for carnallite.
            if (oreTypeTypeDalnora is CarnalliteBlastingDalnoraOreType)
            {
                ves = 50;
            }
            else
            {
                ves = 30;
            }

            // Type patterns never match null, so a null rib type falls through to the default case
            // along with any rib type of a third kind.
            switch (ribTypeDalnora)
            {
                // Dead-end working: both coefficients come from the tables by fan output and
                // length, and the gas volume is cross-section times length. For example, section
                // 12 and length 100 give a volume of 1200.
                case DeadEndBlastingDalnoraRibType _:
                    {
                        // Both lookups take the same two arguments and validate them separately,
                        // so an out-of-range power or length throws from GetCoefficientOne before
                        // GetCoefficientTwo runs. Example with power 10 and length 100: the 8 row
                        // gives 1.15 and 0.145. With section 12 and mass 10 the result is 1.15 ×
                        // (0.62 + 0.145) × 1200 / 30 ≈ 35.2.
                        coefficientOne = GetCoefficientOne(powerOutputDalnora, length);
                        coefficientTwo = GetCoefficientTwo(powerOutputDalnora, length);
                        // The volume divides the mass in the starting concentration, so a longer
                        // working lowers the log ratio even as it raises the volume factor in the
                        // result.
                        explosiveGasesVolume = sectionDalnora * length;
                        break;
                    }
                // Through working: the coefficients are fixed at 2.8 and 0, and length is ignored.
                // The volume grows with explosive mass. For example, mass 10 and section 12 give
                // 12 × (0.8 + 20) = 249.6.
                case ThroughBlastingDalnoraRibType _:
                    {
                        coefficientOne = 2.8;
                        // With coefficient two at zero, the through result reduces to 2.8 × log
                        // ratio × volume / divisor. Continuing with mass 10 and section 12: 40 /
                        // 249.6 ≈ 0.160, divided by 0.008 that is about 20.0, and log10 gives
                        // about 1.30. Then 2.8 × 1.30 × 249.6 / 30 ≈ 30.3, which is stored as
                        // about 0.505.
                        coefficientTwo = 0;
                        explosiveGasesVolume = sectionDalnora * (0.08 * massDalnora + 20);
                        break;
                    }
                // A rib type that is neither dead-end nor through, or a null one, leaves all three
                // values at zero. Nothing is thrown here, and the steps below still run with those
                // zeros.
                default:
                    break;
            }

            // The starting concentration is four times the explosive mass over the gas volume. For
            // example, mass 10 over volume 1200 gives 0.0333.
            double initialAirConcentration = (4 * massDalnora) / explosiveGasesVolume;

            // A mass of zero makes the starting concentration 0, or NaN when the volume is also
            // zero. Both fail the greater-than test, because every comparison with NaN is false,
            // so both factors are stored as 0.
            double result = 0;
            // The guard keeps the logarithm positive. At or below the threshold the ratio would be
            // 1 or less, its log would be zero or negative, and the result would shrink or turn
            // negative, so the result stays 0 instead.
            if (initialAirConcentration > initialConcentration)
            {
                // Continuing the example, 0.0333 / 0.008 = 4.17, and log10 gives about 0.62.
                double impurityConcentrationRatio =
                        Math.Log10(initialAirConcentration / initialConcentration);

                // Take the example with power 6 and length 100, which gives coefficients 1.05 and
                // 0.16. Then 1.05 × (0.62 + 0.16) × 1200 / 30 ≈ 32.8.
                result = (coefficientOne * (impurityConcentrationRatio + coefficientTwo) * explosiveGasesVolume) /
                    ves;
            }

            // The computed value is divided by 60 before it is stored, so 32.8 becomes about
            // 0.546. Both factors receive identical values.
            airConsumption.SetFactorQ(COFactor.IdValue, result / 60);
            // The expression is written twice rather than computed once, so the two factors stay
            // equal only as long as both lines change together.
            airConsumption.SetFactorQ(NOxFactor.IdValue, result / 60);

            // This method sets no other factor on the returned object.
            return airConsumption;
        }

        /// <summary>
        /// This is a straight line through (x0, y0) and (x1, y1). It also extrapolates when x lies
        /// outside [x0, x1], and x1 must differ from x0. Example: x = 75 between 50 and 100, with y
        /// from 1.15 to 0.8, gives 1.15 + 25 × (−0.35) / 50 = 0.975.
        /// </summary>
        private double LinearInterpolation(double x, double x0, double x1, double y0, double y1)
        {
            // The same helper serves both axes: along length within one power row, and along power
            // between two rows at one length node. Along power, 4.5 between rows 4 and 5 with
            // values 1.15 and 1.45 gives 1.15 + 0.5 × 0.30 / 1 = 1.30.
            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }

        /// <summary>
        /// Returns the first table coefficient for a dead-end working. Power must be in (0, 100]
        /// and length in (0, 1000]; otherwise ArgumentOutOfRangeException is thrown. The table has
        /// exact rows at power 4, 5–6 and 8. Power up to 4 uses the 4 row, power of 8 or more uses
        /// the 8 row, and the gaps (4, 5) and (6, 8) are interpolated. Along length, the nodes are
        /// 50, 100, then every 20 from 100 to 500, except for one wider step from 140 to 180.
        /// </summary>
        private double GetCoefficientOne(double power, double length)
        {
            // Power is validated before length, so when both are out of range the exception names
            // power. The lower bound is exclusive and the upper inclusive, so 0.1 passes and uses
            // the 4 row, and 100 passes and uses the 8 row.
            if (power <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(power));
            }
            else if (power > 100)
            {
                // Too low and too high throw the same exception type with the same parameter name,
                // so the exception alone does not tell a caller which bound failed.
                throw new ArgumentOutOfRangeException(nameof(power));
            }

            // Length 1000 passes, but the last segment of each row clamps every length above 500
            // to 500, so all lengths from 500 to 1000 return the same value.
            if (length <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }
            else if (length > 1000)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }

            // The bands are tested from low to high power. Each band's bounds must stay exactly
            // complementary (≤ 4, 4–5 open, 5–6 closed, 6–8 open, ≥ 8) so that every finite power
            // hits exactly one band.
            if (power <= 4)
            {
                // Lengths up to 50 take the first node's value flat, with no interpolation toward
                // zero.
                if (length <= 50)
                {
                    // This start is flat, so length 1 and length 50 both return 1.15.
                    return 1.15;
                }
                else if (length > 50 && length <= 100)
                {
                    // Example: length 60 gives 1.15 + 10 × (−0.35) / 50 = 1.08.
                    return LinearInterpolation(length, 50, 100, 1.15, 0.8);
                }
                else if (length > 100 && length <= 120)
                {
                    // Length 110 gives 0.75, halfway between the values at the 100 and 120 nodes.
                    return LinearInterpolation(length, 100, 120, 0.80, 0.70);
                }
                else if (length > 120 && length <= 140)
                {
                    return LinearInterpolation(length, 120, 140, 0.70, 0.65);
                }
                else if (length > 140 && length <= 180)
                {
                    // This segment spans 40 length units instead of 20, so the same kind of value
                    // step is spread over twice the length. Length 160 gives 0.65 + 20 × (−0.05) /
                    // 40 = 0.625.
                    return LinearInterpolation(length, 140, 180, 0.65, 0.60);
                }
                else if (length > 180 && length <= 200)
                {
                    return LinearInterpolation(length, 180, 200, 0.60, 0.55);
                }
                else if (length > 200 && length <= 220)
                {
                    return LinearInterpolation(length, 200, 220, 0.55, 0.50);
                }
                else if (length > 220 && length <= 240)
                {
                    return LinearInterpolation(length, 220, 240, 0.50, 0.45);
                }
                else if (length > 240 && length <= 260)
                {
                    // Length 250 gives 0.43, the midpoint of 0.45 and 0.41.
                    return LinearInterpolation(length, 240, 260, 0.45, 0.41);
                }
                else if (length > 260 && length <= 280)
                {
                    return LinearInterpolation(length, 260, 280, 0.41, 0.38);
                }
                else if (length > 280 && length <= 300)
                {
                    return LinearInterpolation(length, 280, 300, 0.38, 0.35);
                }
                else if (length > 300 && length <= 320)
                {
                    return LinearInterpolation(length, 300, 320, 0.35, 0.32);
                }
                else if (length > 320 && length <= 340)
                {
                    return LinearInterpolation(length, 320, 340, 0.32, 0.29);
                }
                else if (length > 340 && length <= 360)
                {
                    return LinearInterpolation(length, 340, 360, 0.29, 0.27);
                }
                else if (length > 360 && length <= 380)
                {
                    return LinearInterpolation(length, 360, 380, 0.27, 0.24);
                }
                else if (length > 380 && length <= 400)
                {
                    return LinearInterpolation(length, 380, 400, 0.24, 0.22);
                }
                else if (length > 400 && length <= 420)
                {
                    return LinearInterpolation(length, 400, 420, 0.22, 0.20);
                }
                else if (length > 420 && length <= 440)
                {
                    return LinearInterpolation(length, 420, 440, 0.20, 0.18);
                }
                else if (length > 440 && length <= 460)
                {
                    return LinearInterpolation(length, 440, 460, 0.18, 0.16);
                }
                else if (length > 460 && length <= 480)
                {
                    return LinearInterpolation(length, 460, 480, 0.16, 0.14);
                }
                else if (length > 480)
                {
                    // Math.Min stops LinearInterpolation from extrapolating past the 500 node.
                    // Without it, length 1000 would give 0.14 + 520 × (−0.02) / 20 = −0.38, a
                    // negative coefficient. With it, every length from 500 to 1000 gives 0.12, and
                    // length 490 gives 0.13.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, 0.14, 0.12);
                }
            }
            else if (power > 4 && power < 5)
            {
                // A power strictly between 4 and 5 is interpolated between the 4 row and the 5–6
                // row. In every pair below, the first value is the 4 row's value and the second is
                // the 5–6 row's value at the same length node, so the result meets those rows at
                // power 4 and 5 with no jump.
                if (length <= 50)
                {
                    // Example: power 4.2 gives 1.15 + 0.2 × 0.30 = 1.21.
                    return LinearInterpolation(power, 4, 5, 1.15, 1.45);
                }
                else if (length > 50 && length <= 100)
                {
                    // The second value of one length segment must equal the first value of the
                    // next segment. This keeps the result continuous across length nodes, so table
                    // edits must change both places.
                    var firstValue = LinearInterpolation(power, 4, 5, 1.15, 1.45);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.80, 1.05);

                    // This is the bilinear step: both length nodes are first interpolated along
                    // power, then the two results are interpolated along length. Power 4.5 at
                    // length 75 gives 1.30 and 0.925 at the nodes, then 1.30 + 25 × (−0.375) / 50
                    // = 1.1125.
                    return LinearInterpolation(length, 50, 100, firstValue, secondValue);
                }
                else if (length > 100 && length <= 120)
                {
                    // At the 100 node the pair is the 4 row's 0.80 and the 5–6 row's 1.05. Power
                    // 4.5 at length 110 gives 0.925 and 0.85 at the nodes, then 0.8875.
                    var firstValue = LinearInterpolation(power, 4, 5, 0.80, 1.05);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.7, 1.0);

                    return LinearInterpolation(length, 100, 120, firstValue, secondValue);
                }
                else if (length > 120 && length <= 140)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.7, 1.0);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.65, 0.9);

                    return LinearInterpolation(length, 120, 140, firstValue, secondValue);
                }
                else if (length > 140 && length <= 180)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.65, 0.9);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.6, 0.8);

                    // This is the same wide 40-unit step as in the exact rows. The length bounds
                    // of this band must match theirs so that every band uses the same nodes.
                    return LinearInterpolation(length, 140, 180, firstValue, secondValue);
                }
                else if (length > 180 && length <= 200)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.6, 0.8);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.55, 0.75);

                    return LinearInterpolation(length, 180, 200, firstValue, secondValue);
                }
                else if (length > 200 && length <= 220)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.55, 0.75);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.50, 0.70);

                    return LinearInterpolation(length, 200, 220, firstValue, secondValue);
                }
                else if (length > 220 && length <= 240)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.50, 0.70);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.45, 0.65);

                    return LinearInterpolation(length, 220, 240, firstValue, secondValue);
                }
                else if (length > 240 && length <= 260)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.45, 0.65);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.41, 0.6);

                    return LinearInterpolation(length, 240, 260, firstValue, secondValue);
                }
                else if (length > 260 && length <= 280)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.41, 0.6);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.38, 0.57);

                    return LinearInterpolation(length, 260, 280, firstValue, secondValue);
                }
                else if (length > 280 && length <= 300)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.38, 0.57);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.35, 0.53);

                    return LinearInterpolation(length, 280, 300, firstValue, secondValue);
                }
                else if (length > 300 && length <= 320)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.35, 0.53);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.32, 0.50);

                    return LinearInterpolation(length, 300, 320, firstValue, secondValue);
                }
                else if (length > 320 && length <= 340)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.32, 0.50);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.29, 0.46);

                    return LinearInterpolation(length, 320, 340, firstValue, secondValue);
                }
                else if (length > 340 && length <= 360)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.29, 0.46);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.27, 0.43);

                    return LinearInterpolation(length, 340, 360, firstValue, secondValue);
                }
                else if (length > 360 && length <= 380)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.27, 0.43);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.24, 0.40);

                    return LinearInterpolation(length, 360, 380, firstValue, secondValue);
                }
                else if (length > 380 && length <= 400)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.24, 0.40);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.22, 0.38);

                    return LinearInterpolation(length, 380, 400, firstValue, secondValue);
                }
                else if (length > 400 && length <= 420)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.22, 0.38);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.20, 0.35);

                    return LinearInterpolation(length, 400, 420, firstValue, secondValue);
                }
                else if (length > 420 && length <= 440)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.20, 0.35);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.18, 0.32);

                    return LinearInterpolation(length, 420, 440, firstValue, secondValue);
                }
                else if (length > 440 && length <= 460)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.18, 0.32);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.16, 0.30);

                    return LinearInterpolation(length, 440, 460, firstValue, secondValue);
                }
                else if (length > 460 && length <= 480)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.16, 0.30);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.14, 0.28);

                    return LinearInterpolation(length, 460, 480, firstValue, secondValue);
                }
                else if (length > 480)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.14, 0.28);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.12, 0.26);

                    // The clamp applies only to the length interpolation, and both end values are
                    // still interpolated along power. Power 4.5 at any length from 500 to 1000
                    // gives 0.19.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, firstValue, secondValue);
                }
            }
            else if (power >= 5 && power <= 6)
            {
                // This row has no interpolation along power, so power 5, 5.5 and 6 return
                // identical values at every length.
                if (length <= 50)
                {
                    return 1.45;
                }
                else if (length > 50 && length <= 100)
                {
                    // Length 100 gives 1.05, the first coefficient used in the dead-end example in
                    // Calculate.
                    return LinearInterpolation(length, 50, 100, 1.45, 1.05);
                }
                else if (length > 100 && length <= 120)
                {
                    // Length 110 gives 1.025.
                    return LinearInterpolation(length, 100, 120, 1.05, 1.00);
                }
                else if (length > 120 && length <= 140)
                {
                    return LinearInterpolation(length, 120, 140, 1.00, 0.90);
                }
                else if (length > 140 && length <= 180)
                {
                    return LinearInterpolation(length, 140, 180, 0.90, 0.80);
                }
                else if (length > 180 && length <= 200)
                {
                    return LinearInterpolation(length, 180, 200, 0.80, 0.75);
                }
                else if (length > 200 && length <= 220)
                {
                    return LinearInterpolation(length, 200, 220, 0.75, 0.70);
                }
                else if (length > 220 && length <= 240)
                {
                    return LinearInterpolation(length, 220, 240, 0.70, 0.65);
                }
                else if (length > 240 && length <= 260)
                {
                    return LinearInterpolation(length, 240, 260, 0.65, 0.60);
                }
                else if (length > 260 && length <= 280)
                {
                    return LinearInterpolation(length, 260, 280, 0.60, 0.57);
                }
                else if (length > 280 && length <= 300)
                {
                    return LinearInterpolation(length, 280, 300, 0.57, 0.53);
                }
                else if (length > 300 && length <= 320)
                {
                    return LinearInterpolation(length, 300, 320, 0.53, 0.50);
                }
                else if (length > 320 && length <= 340)
                {
                    return LinearInterpolation(length, 320, 340, 0.50, 0.46);
                }
                else if (length > 340 && length <= 360)
                {
                    return LinearInterpolation(length, 340, 360, 0.46, 0.43);
                }
                else if (length > 360 && length <= 380)
                {
                    return LinearInterpolation(length, 360, 380, 0.43, 0.40);
                }
                else if (length > 380 && length <= 400)
                {
                    return LinearInterpolation(length, 380, 400, 0.40, 0.38);
                }
                else if (length > 400 && length <= 420)
                {
                    return LinearInterpolation(length, 400, 420, 0.38, 0.35);
                }
                else if (length > 420 && length <= 440)
                {
                    return LinearInterpolation(length, 420, 440, 0.35, 0.32);
                }
                else if (length > 440 && length <= 460)
                {
                    return LinearInterpolation(length, 440, 460, 0.32, 0.30);
                }
                else if (length > 460 && length <= 480)
                {
                    return LinearInterpolation(length, 460, 480, 0.30, 0.28);
                }
                else if (length > 480)
                {
                    // Lengths above 500 clamp to 500 and give 0.26, the smallest value in this
                    // row.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, 0.28, 0.26);
                }
            }
            else if (power > 6 && power < 8)
            {
                // This band runs from the 5–6 row to the 8 row over a power span of 2, so each
                // unit of power covers half the gap. Power 7 at length 50 gives 1.45 + 1 × 0.10 /
                // 2 = 1.50. As in the 4–5 band, each pair begins with the lower row's node value
                // and ends with the upper row's.
                if (length <= 50)
                {
                    return LinearInterpolation(power, 6, 8, 1.45, 1.55);
                }
                else if (length > 50 && length <= 100)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 1.45, 1.55);
                    var secondValue = LinearInterpolation(power, 6, 8, 1.05, 1.15);

                    // Example: power 7 at length 75 gives 1.50 and 1.10 at the nodes, then 1.30.
                    return LinearInterpolation(length, 50, 100, firstValue, secondValue);
                }
                else if (length > 100 && length <= 120)
                {
                    // Power 7 at length 110 gives 1.10 and 1.025 at the nodes, then 1.0625.
                    var firstValue = LinearInterpolation(power, 6, 8, 1.05, 1.15);
                    var secondValue = LinearInterpolation(power, 6, 8, 1.00, 1.05);

                    return LinearInterpolation(length, 100, 120, firstValue, secondValue);
                }
                else if (length > 120 && length <= 140)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 1.00, 1.05);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.90, 1.00);

                    return LinearInterpolation(length, 120, 140, firstValue, secondValue);
                }
                else if (length > 140 && length <= 180)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.90, 1.00);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.80, 0.90);

                    return LinearInterpolation(length, 140, 180, firstValue, secondValue);
                }
                else if (length > 180 && length <= 200)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.80, 0.90);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.75, 0.85);

                    return LinearInterpolation(length, 180, 200, firstValue, secondValue);
                }
                else if (length > 200 && length <= 220)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.75, 0.85);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.70, 0.80);

                    return LinearInterpolation(length, 200, 220, firstValue, secondValue);
                }
                else if (length > 220 && length <= 240)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.70, 0.80);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.65, 0.74);

                    return LinearInterpolation(length, 220, 240, firstValue, secondValue);
                }
                else if (length > 240 && length <= 260)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.65, 0.74);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.60, 0.70);

                    return LinearInterpolation(length, 240, 260, firstValue, secondValue);
                }
                else if (length > 260 && length <= 280)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.60, 0.70);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.57, 0.66);

                    return LinearInterpolation(length, 260, 280, firstValue, secondValue);
                }
                else if (length > 280 && length <= 300)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.57, 0.66);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.53, 0.62);

                    return LinearInterpolation(length, 280, 300, firstValue, secondValue);
                }
                else if (length > 300 && length <= 320)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.53, 0.62);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.50, 0.59);

                    return LinearInterpolation(length, 300, 320, firstValue, secondValue);
                }
                else if (length > 320 && length <= 340)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.50, 0.59);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.46, 0.56);

                    return LinearInterpolation(length, 320, 340, firstValue, secondValue);
                }
                else if (length > 340 && length <= 360)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.46, 0.56);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.43, 0.53);

                    return LinearInterpolation(length, 340, 360, firstValue, secondValue);
                }
                else if (length > 360 && length <= 380)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.43, 0.53);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.40, 0.50);

                    return LinearInterpolation(length, 360, 380, firstValue, secondValue);
                }
                else if (length > 380 && length <= 400)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.40, 0.50);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.38, 0.47);

                    return LinearInterpolation(length, 380, 400, firstValue, secondValue);
                }
                else if (length > 400 && length <= 420)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.38, 0.47);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.35, 0.45);

                    return LinearInterpolation(length, 400, 420, firstValue, secondValue);
                }
                else if (length > 420 && length <= 440)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.35, 0.45);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.32, 0.42);

                    return LinearInterpolation(length, 420, 440, firstValue, secondValue);
                }
                else if (length > 440 && length <= 460)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.32, 0.42);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.30, 0.40);

                    return LinearInterpolation(length, 440, 460, firstValue, secondValue);
                }
                else if (length > 460 && length <= 480)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.30, 0.40);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.28, 0.38);

                    return LinearInterpolation(length, 460, 480, firstValue, secondValue);
                }
                else if (length > 480)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.28, 0.38);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.26, 0.36);

                    // This segment is clamped as in the other rows, so power 7 gives 0.31 at every
                    // length from 500 to 1000.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, firstValue, secondValue);
                }
            }
            else if (power >= 8)
            {
                // Every power from 8 up to the limit of 100 lands here, so the table is flat in
                // power above 8. Power 8 and power 90 return the same coefficient.
                if (length <= 50)
                {
                    return 1.55;
                }
                else if (length > 50 && length <= 100)
                {
                    // Length 100 gives 1.15, the value used in the power 10 example in Calculate.
                    return LinearInterpolation(length, 50, 100, 1.55, 1.15);
                }
                else if (length > 100 && length <= 120)
                {
                    return LinearInterpolation(length, 100, 120, 1.15, 1.05);
                }
                else if (length > 120 && length <= 140)
                {
                    return LinearInterpolation(length, 120, 140, 1.05, 1.00);
                }
                else if (length > 140 && length <= 180)
                {
                    // Length 160 gives 0.95.
                    return LinearInterpolation(length, 140, 180, 1.00, 0.90);
                }
                else if (length > 180 && length <= 200)
                {
                    return LinearInterpolation(length, 180, 200, 0.90, 0.85);
                }
                else if (length > 200 && length <= 220)
                {
                    return LinearInterpolation(length, 200, 220, 0.85, 0.80);
                }
                else if (length > 220 && length <= 240)
                {
                    return LinearInterpolation(length, 220, 240, 0.80, 0.74);
                }
                else if (length > 240 && length <= 260)
                {
                    return LinearInterpolation(length, 240, 260, 0.74, 0.70);
                }
                else if (length > 260 && length <= 280)
                {
                    return LinearInterpolation(length, 260, 280, 0.70, 0.66);
                }
                else if (length > 280 && length <= 300)
                {
                    return LinearInterpolation(length, 280, 300, 0.66, 0.62);
                }
                else if (length > 300 && length <= 320)
                {
                    return LinearInterpolation(length, 300, 320, 0.62, 0.59);
                }
                else if (length > 320 && length <= 340)
                {
                    return LinearInterpolation(length, 320, 340, 0.59, 0.56);
                }
                else if (length > 340 && length <= 360)
                {
                    return LinearInterpolation(length, 340, 360, 0.56, 0.53);
                }
                else if (length > 360 && length <= 380)
                {
                    return LinearInterpolation(length, 360, 380, 0.53, 0.50);
                }
                else if (length > 380 && length <= 400)
                {
                    return LinearInterpolation(length, 380, 400, 0.50, 0.47);
                }
                else if (length > 400 && length <= 420)
                {
                    return LinearInterpolation(length, 400, 420, 0.47, 0.45);
                }
                else if (length > 420 && length <= 440)
                {
                    return LinearInterpolation(length, 420, 440, 0.45, 0.42);
                }
                else if (length > 440 && length <= 460)
                {
                    return LinearInterpolation(length, 440, 460, 0.42, 0.40);
                }
                else if (length > 460 && length <= 480)
                {
                    return LinearInterpolation(length, 460, 480, 0.40, 0.38);
                }
                else if (length > 480)
                {
                    // The length is clamped at 500, so for in-range lengths the smallest value
                    // this row returns is 0.36.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, 0.38, 0.36);
                }
            }

            // Reached only when power or length is NaN. Every comparison with NaN is false, so NaN
            // passes the range checks and matches no band.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Returns the second table coefficient for a dead-end working. It uses the same input
        /// ranges, power bands, length nodes and bilinear scheme as the first coefficient, and the
        /// result is added to the log ratio before scaling. Unlike the first coefficient, it rises
        /// with length and falls as power increases.
        /// </summary>
        private double GetCoefficientTwo(double power, double length)
        {
            // These checks repeat the ones in GetCoefficientOne. Calculate calls that method first
            // with the same arguments, so on that path these checks never throw, but they still
            // guard this method when it is called alone.
            if (power <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(power));
            }
            else if (power > 100)
            {
                throw new ArgumentOutOfRangeException(nameof(power));
            }

            if (length <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }
            else if (length > 1000)
            {
                throw new ArgumentOutOfRangeException(nameof(length));
            }

            // The values here are added to the log ratio, and they are small beside it. At power 6
            // and length 100, 0.16 is added to about 0.62 in the worked example.
            if (power <= 4)
            {
                if (length <= 50)
                {
                    // Lengths up to 50 all return 0.14, the lowest value in this row, because the
                    // row rises with length.
                    return 0.14;
                }
                else if (length > 50 && length <= 100)
                {
                    // Example: length 75 gives 0.14 + 25 × 0.04 / 50 = 0.16.
                    return LinearInterpolation(length, 50, 100, 0.140, 0.180);
                }
                else if (length > 100 && length <= 120)
                {
                    return LinearInterpolation(length, 100, 120, 0.180, 0.205);
                }
                else if (length > 120 && length <= 140)
                {
                    return LinearInterpolation(length, 120, 140, 0.205, 0.215);
                }
                else if (length > 140 && length <= 180)
                {
                    // This is the wide 40-unit step again. Length 160 gives 0.215 + 20 × 0.005 /
                    // 40 = 0.2175.
                    return LinearInterpolation(length, 140, 180, 0.215, 0.220);
                }
                else if (length > 180 && length <= 200)
                {
                    return LinearInterpolation(length, 180, 200, 0.220, 0.225);
                }
                else if (length > 200 && length <= 220)
                {
                    return LinearInterpolation(length, 200, 220, 0.225, 0.230);
                }
                else if (length > 220 && length <= 240)
                {
                    return LinearInterpolation(length, 220, 240, 0.230, 0.236);
                }
                else if (length > 240 && length <= 260)
                {
                    return LinearInterpolation(length, 240, 260, 0.236, 0.241);
                }
                else if (length > 260 && length <= 280)
                {
                    return LinearInterpolation(length, 260, 280, 0.241, 0.246);
                }
                else if (length > 280 && length <= 300)
                {
                    return LinearInterpolation(length, 280, 300, 0.246, 0.250);
                }
                else if (length > 300 && length <= 320)
                {
                    return LinearInterpolation(length, 300, 320, 0.250, 0.254);
                }
                else if (length > 320 && length <= 340)
                {
                    return LinearInterpolation(length, 320, 340, 0.254, 0.258);
                }
                else if (length > 340 && length <= 360)
                {
                    return LinearInterpolation(length, 340, 360, 0.258, 0.262);
                }
                else if (length > 360 && length <= 380)
                {
                    return LinearInterpolation(length, 360, 380, 0.262, 0.266);
                }
                else if (length > 380 && length <= 400)
                {
                    return LinearInterpolation(length, 380, 400, 0.266, 0.269);
                }
                else if (length > 400 && length <= 420)
                {
                    return LinearInterpolation(length, 400, 420, 0.269, 0.272);
                }
                else if (length > 420 && length <= 440)
                {
                    return LinearInterpolation(length, 420, 440, 0.272, 0.275);
                }
                else if (length > 440 && length <= 460)
                {
                    return LinearInterpolation(length, 440, 460, 0.275, 0.278);
                }
                else if (length > 460 && length <= 480)
                {
                    return LinearInterpolation(length, 460, 480, 0.278, 0.281);
                }
                else if (length > 480)
                {
                    // The length is clamped, so every length from 500 to 1000 gives 0.283, the
                    // largest value in this row.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, 0.281, 0.283);
                }
            }
            else if (power > 4 && power < 5)
            {
                // Between power rows 4 and 5 the value falls with power. Example: power 4.5 at
                // length 50 gives 0.14 + 0.5 × (−0.03) = 0.125.
                if (length <= 50)
                {
                    return LinearInterpolation(power, 4, 5, 0.14, 0.11);
                }
                else if (length > 50 && length <= 100)
                {
                    // The node pairs repeat from one segment to the next for continuity. Edit each
                    // value in both segments that share its node.
                    var firstValue = LinearInterpolation(power, 4, 5, 0.14, 0.11);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.18, 0.16);

                    // Power 4.5 at length 75 gives 0.125 and 0.17 at the nodes, then 0.1475.
                    return LinearInterpolation(length, 50, 100, firstValue, secondValue);
                }
                else if (length > 100 && length <= 120)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.18, 0.16);
                    // In each pair of this band the first value is the 4 row and the second is the
                    // 5–6 row at the same node. Here 0.205 and 0.17 are those rows at length 120,
                    // which keeps the band continuous with both rows.
                    var secondValue = LinearInterpolation(power, 4, 5, 0.205, 0.17);

                    return LinearInterpolation(length, 100, 120, firstValue, secondValue);
                }
                else if (length > 120 && length <= 140)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.205, 0.17);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.215, 0.18);

                    return LinearInterpolation(length, 120, 140, firstValue, secondValue);
                }
                else if (length > 140 && length <= 180)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.215, 0.18);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.220, 0.19);

                    return LinearInterpolation(length, 140, 180, firstValue, secondValue);
                }
                else if (length > 180 && length <= 200)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.220, 0.19);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.225, 0.20);

                    return LinearInterpolation(length, 180, 200, firstValue, secondValue);
                }
                else if (length > 200 && length <= 220)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.225, 0.20);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.230, 0.205);

                    return LinearInterpolation(length, 200, 220, firstValue, secondValue);
                }
                else if (length > 220 && length <= 240)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.230, 0.205);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.236, 0.211);

                    return LinearInterpolation(length, 220, 240, firstValue, secondValue);
                }
                else if (length > 240 && length <= 260)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.236, 0.211);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.241, 0.216);

                    return LinearInterpolation(length, 240, 260, firstValue, secondValue);
                }
                else if (length > 260 && length <= 280)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.241, 0.216);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.246, 0.221);

                    return LinearInterpolation(length, 260, 280, firstValue, secondValue);
                }
                else if (length > 280 && length <= 300)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.246, 0.221);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.250, 0.226);

                    return LinearInterpolation(length, 280, 300, firstValue, secondValue);
                }
                else if (length > 300 && length <= 320)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.250, 0.226);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.254, 0.23);

                    return LinearInterpolation(length, 300, 320, firstValue, secondValue);
                }
                else if (length > 320 && length <= 340)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.254, 0.23);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.258, 0.234);

                    return LinearInterpolation(length, 320, 340, firstValue, secondValue);
                }
                else if (length > 340 && length <= 360)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.258, 0.234);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.262, 0.238);

                    return LinearInterpolation(length, 340, 360, firstValue, secondValue);
                }
                else if (length > 360 && length <= 380)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.262, 0.238);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.266, 0.241);

                    return LinearInterpolation(length, 360, 380, firstValue, secondValue);
                }
                else if (length > 380 && length <= 400)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.266, 0.241);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.269, 0.245);

                    return LinearInterpolation(length, 380, 400, firstValue, secondValue);
                }
                else if (length > 400 && length <= 420)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.269, 0.245);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.272, 0.248);

                    return LinearInterpolation(length, 400, 420, firstValue, secondValue);
                }
                else if (length > 420 && length <= 440)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.272, 0.248);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.275, 0.251);

                    return LinearInterpolation(length, 420, 440, firstValue, secondValue);
                }
                else if (length > 440 && length <= 460)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.275, 0.251);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.278, 0.254);

                    return LinearInterpolation(length, 440, 460, firstValue, secondValue);
                }
                else if (length > 460 && length <= 480)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.278, 0.254);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.281, 0.257);

                    return LinearInterpolation(length, 460, 480, firstValue, secondValue);
                }
                else if (length > 480)
                {
                    var firstValue = LinearInterpolation(power, 4, 5, 0.281, 0.257);
                    var secondValue = LinearInterpolation(power, 4, 5, 0.283, 0.260);

                    // Power 4.5 at any length from 500 to 1000 gives the midpoint of 0.283 and
                    // 0.260, which is 0.2715.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, firstValue, secondValue);
                }
            }
            else if (power >= 5 && power <= 6)
            {
                // This row has no power interpolation, so 5 and 6 give the same value at every
                // length, and lengths up to 50 return 0.11.
                if (length <= 50)
                {
                    return 0.11;
                }
                else if (length > 50 && length <= 100)
                {
                    // Length 100 gives 0.16, the second coefficient in the worked example in
                    // Calculate. Length 60 gives 0.12.
                    return LinearInterpolation(length, 50, 100, 0.11, 0.16);
                }
                else if (length > 100 && length <= 120)
                {
                    // Length 110 gives 0.165.
                    return LinearInterpolation(length, 100, 120, 0.16, 0.170);
                }
                else if (length > 120 && length <= 140)
                {
                    return LinearInterpolation(length, 120, 140, 0.170, 0.180);
                }
                else if (length > 140 && length <= 180)
                {
                    return LinearInterpolation(length, 140, 180, 0.180, 0.190);
                }
                else if (length > 180 && length <= 200)
                {
                    return LinearInterpolation(length, 180, 200, 0.190, 0.200);
                }
                else if (length > 200 && length <= 220)
                {
                    return LinearInterpolation(length, 200, 220, 0.200, 0.205);
                }
                else if (length > 220 && length <= 240)
                {
                    return LinearInterpolation(length, 220, 240, 0.205, 0.211);
                }
                else if (length > 240 && length <= 260)
                {
                    return LinearInterpolation(length, 240, 260, 0.211, 0.216);
                }
                else if (length > 260 && length <= 280)
                {
                    return LinearInterpolation(length, 260, 280, 0.216, 0.221);
                }
                else if (length > 280 && length <= 300)
                {
                    return LinearInterpolation(length, 280, 300, 0.221, 0.226);
                }
                else if (length > 300 && length <= 320)
                {
                    return LinearInterpolation(length, 300, 320, 0.226, 0.230);
                }
                else if (length > 320 && length <= 340)
                {
                    return LinearInterpolation(length, 320, 340, 0.230, 0.234);
                }
                else if (length > 340 && length <= 360)
                {
                    return LinearInterpolation(length, 340, 360, 0.234, 0.238);
                }
                else if (length > 360 && length <= 380)
                {
                    return LinearInterpolation(length, 360, 380, 0.238, 0.241);
                }
                else if (length > 380 && length <= 400)
                {
                    return LinearInterpolation(length, 380, 400, 0.241, 0.245);
                }
                else if (length > 400 && length <= 420)
                {
                    return LinearInterpolation(length, 400, 420, 0.245, 0.248);
                }
                else if (length > 420 && length <= 440)
                {
                    return LinearInterpolation(length, 420, 440, 0.248, 0.251);
                }
                else if (length > 440 && length <= 460)
                {
                    return LinearInterpolation(length, 440, 460, 0.251, 0.254);
                }
                else if (length > 460 && length <= 480)
                {
                    return LinearInterpolation(length, 460, 480, 0.254, 0.257);
                }
                else if (length > 480)
                {
                    // The length is clamped at 500, giving 0.260 for every length from 500 to
                    // 1000.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, 0.257, 0.260);
                }
            }
            else if (power > 6 && power < 8)
            {
                if (length <= 50)
                {
                    // Example: power 7 at length 50 gives 0.11 + 1 × (−0.015) / 2 = 0.1025.
                    return LinearInterpolation(power, 6, 8, 0.11, 0.095);
                }
                else if (length > 50 && length <= 100)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.11, 0.095);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.160, 0.145);

                    // Power 7 at length 75 gives 0.1025 and 0.1525 at the nodes, then 0.1275.
                    return LinearInterpolation(length, 50, 100, firstValue, secondValue);
                }
                else if (length > 100 && length <= 120)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.160, 0.145);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.170, 0.160);

                    return LinearInterpolation(length, 100, 120, firstValue, secondValue);
                }
                else if (length > 120 && length <= 140)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.170, 0.160);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.180, 0.170);

                    return LinearInterpolation(length, 120, 140, firstValue, secondValue);
                }
                else if (length > 140 && length <= 180)
                {
                    // Across the wide 140–180 step, both end values are first interpolated along
                    // power. Power 7 at length 160 gives 0.175 and 0.185, then 0.18.
                    var firstValue = LinearInterpolation(power, 6, 8, 0.180, 0.170);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.190, 0.180);

                    return LinearInterpolation(length, 140, 180, firstValue, secondValue);
                }
                else if (length > 180 && length <= 200)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.190, 0.180);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.200, 0.190);

                    return LinearInterpolation(length, 180, 200, firstValue, secondValue);
                }
                else if (length > 200 && length <= 220)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.200, 0.190);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.205, 0.195);

                    return LinearInterpolation(length, 200, 220, firstValue, secondValue);
                }
                else if (length > 220 && length <= 240)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.205, 0.195);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.211, 0.200);

                    return LinearInterpolation(length, 220, 240, firstValue, secondValue);
                }
                else if (length > 240 && length <= 260)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.211, 0.200);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.216, 0.205);

                    return LinearInterpolation(length, 240, 260, firstValue, secondValue);
                }
                else if (length > 260 && length <= 280)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.216, 0.205);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.221, 0.211);

                    return LinearInterpolation(length, 260, 280, firstValue, secondValue);
                }
                else if (length > 280 && length <= 300)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.221, 0.211);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.226, 0.215);

                    return LinearInterpolation(length, 280, 300, firstValue, secondValue);
                }
                else if (length > 300 && length <= 320)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.226, 0.215);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.230, 0.220);

                    return LinearInterpolation(length, 300, 320, firstValue, secondValue);
                }
                else if (length > 320 && length <= 340)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.230, 0.220);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.234, 0.224);

                    return LinearInterpolation(length, 320, 340, firstValue, secondValue);
                }
                else if (length > 340 && length <= 360)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.234, 0.224);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.238, 0.228);

                    return LinearInterpolation(length, 340, 360, firstValue, secondValue);
                }
                else if (length > 360 && length <= 380)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.238, 0.228);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.241, 0.232);

                    return LinearInterpolation(length, 360, 380, firstValue, secondValue);
                }
                else if (length > 380 && length <= 400)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.241, 0.232);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.245, 0.236);

                    return LinearInterpolation(length, 380, 400, firstValue, secondValue);
                }
                else if (length > 400 && length <= 420)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.245, 0.236);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.248, 0.239);

                    return LinearInterpolation(length, 400, 420, firstValue, secondValue);
                }
                else if (length > 420 && length <= 440)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.248, 0.239);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.251, 0.242);

                    return LinearInterpolation(length, 420, 440, firstValue, secondValue);
                }
                else if (length > 440 && length <= 460)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.251, 0.242);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.254, 0.245);

                    return LinearInterpolation(length, 440, 460, firstValue, secondValue);
                }
                else if (length > 460 && length <= 480)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.254, 0.245);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.257, 0.248);

                    return LinearInterpolation(length, 460, 480, firstValue, secondValue);
                }
                else if (length > 480)
                {
                    var firstValue = LinearInterpolation(power, 6, 8, 0.257, 0.248);
                    var secondValue = LinearInterpolation(power, 6, 8, 0.260, 0.251);

                    // The length is clamped at 500, and power 7 there gives 0.2555.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, firstValue, secondValue);
                }
            }
            else if (power >= 8)
            {
                // Every power from 8 to 100 uses this row. At each length node its value is the
                // lowest of the three exact rows, so higher power never raises this coefficient.
                if (length <= 50)
                {
                    return 0.095;
                }
                else if (length > 50 && length <= 100)
                {
                    // Length 100 gives 0.145, which matches the power 10 example in Calculate.
                    return LinearInterpolation(length, 50, 100, 0.095, 0.145);
                }
                else if (length > 100 && length <= 120)
                {
                    return LinearInterpolation(length, 100, 120, 0.145, 0.160);
                }
                else if (length > 120 && length <= 140)
                {
                    return LinearInterpolation(length, 120, 140, 0.160, 0.170);
                }
                else if (length > 140 && length <= 180)
                {
                    // Length 160 gives 0.175.
                    return LinearInterpolation(length, 140, 180, 0.170, 0.180);
                }
                else if (length > 180 && length <= 200)
                {
                    return LinearInterpolation(length, 180, 200, 0.180, 0.190);
                }
                else if (length > 200 && length <= 220)
                {
                    return LinearInterpolation(length, 200, 220, 0.190, 0.195);
                }
                else if (length > 220 && length <= 240)
                {
                    return LinearInterpolation(length, 220, 240, 0.195, 0.200);
                }
                else if (length > 240 && length <= 260)
                {
                    return LinearInterpolation(length, 240, 260, 0.200, 0.205);
                }
                else if (length > 260 && length <= 280)
                {
                    return LinearInterpolation(length, 260, 280, 0.205, 0.211);
                }
                else if (length > 280 && length <= 300)
                {
                    return LinearInterpolation(length, 280, 300, 0.211, 0.215);
                }
                else if (length > 300 && length <= 320)
                {
                    return LinearInterpolation(length, 300, 320, 0.215, 0.220);
                }
                else if (length > 320 && length <= 340)
                {
                    return LinearInterpolation(length, 320, 340, 0.220, 0.224);
                }
                else if (length > 340 && length <= 360)
                {
                    return LinearInterpolation(length, 340, 360, 0.224, 0.228);
                }
                else if (length > 360 && length <= 380)
                {
                    return LinearInterpolation(length, 360, 380, 0.228, 0.232);
                }
                else if (length > 380 && length <= 400)
                {
                    return LinearInterpolation(length, 380, 400, 0.232, 0.236);
                }
                else if (length > 400 && length <= 420)
                {
                    return LinearInterpolation(length, 400, 420, 0.236, 0.239);
                }
                else if (length > 420 && length <= 440)
                {
                    return LinearInterpolation(length, 420, 440, 0.239, 0.242);
                }
                else if (length > 440 && length <= 460)
                {
                    return LinearInterpolation(length, 440, 460, 0.242, 0.245);
                }
                else if (length > 460 && length <= 480)
                {
                    return LinearInterpolation(length, 460, 480, 0.245, 0.248);
                }
                else if (length > 480)
                {
                    // The length is clamped, so every length from 500 to 1000 gives 0.251.
                    return LinearInterpolation(Math.Min(length, 500), 480, 500, 0.248, 0.251);
                }
            }

            // As with the first coefficient, only a NaN power or length reaches this point.
            throw new InvalidOperationException();
        }
    }
}
