/*
 * Computes duct resistance and a leakage factor for a force or exhaust auxiliary fan under the
 * Dalnora method. Both public calculations first copy the fan's duct settings from the component
 * into this instance's properties. They then read those properties. Resistance picks a
 * length-indexed table by diameter band and duct type, then adds per-fitting terms and an optional
 * hole term. LeakageFactor uses its own flexible-duct table, or for rigid ducts calls Resistance
 * and turns the result into a factor. The tables are fixed at construction and only read
 * afterwards.
 */
using System;
using BRASAREX.AirRequirements;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Duct side of the Dalnora method: works out duct resistance and leakage factor for an
    /// auxiliary fan. Each call reloads all duct properties from the component, so the instance
    /// keeps no state between components.
    /// </summary>
    internal sealed class DalnoraDuctMethod : IDuctCalculationMethod
    {
        /// <summary>
        /// Flexible-duct leakage factor keyed by total duct length. It runs from 1.04 at 50 up to
        /// 1.65 at 1000, and LeakageFactor uses it only for flexible ducts.
        /// </summary>
        private ValueInterpolator _leakageK = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 1.04),
            Tuple.Create(100d, 1.07),
            Tuple.Create(150d, 1.11),
            Tuple.Create(200d, 1.14),
            Tuple.Create(250d, 1.16),
            Tuple.Create(300d, 1.19),
            Tuple.Create(400d, 1.25),
            Tuple.Create(450d, 1.28),
            Tuple.Create(500d, 1.31),
            Tuple.Create(600d, 1.37),
            Tuple.Create(800d, 1.49),
            Tuple.Create(1000d, 1.65),
        });

        /// <summary>
        /// Flexible resistance tables, one per diameter class, all keyed by the same lengths from
        /// 50 to 1000. Resistance selects the class by DuctDiameter bands, not by an exact diameter
        /// match.
        /// </summary>
        private readonly ValueInterpolator _d400Flexible = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 14d),
            Tuple.Create(100d, 27d),
            Tuple.Create(150d, 37d),
            Tuple.Create(200d, 47d),
            Tuple.Create(250d, 58d),
            Tuple.Create(300d, 69d),
            Tuple.Create(400d, 89d),
            Tuple.Create(500d, 107d),
            Tuple.Create(600d, 125d),
            Tuple.Create(800d, 159d),
            Tuple.Create(1000d, 192d),
        });

        private readonly ValueInterpolator _d500Flexible = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 5d),
            Tuple.Create(100d, 10d),
            Tuple.Create(150d, 14d),
            Tuple.Create(200d, 18d),
            Tuple.Create(250d, 22d),
            Tuple.Create(300d, 26d),
            Tuple.Create(400d, 33d),
            Tuple.Create(500d, 37d),
            Tuple.Create(600d, 39d),
            Tuple.Create(800d, 47d),
            Tuple.Create(1000d, 55d),
        });

        private readonly ValueInterpolator _d600Flexible = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 2d),
            Tuple.Create(100d, 4d),
            Tuple.Create(150d, 5d),
            Tuple.Create(200d, 7d),
            Tuple.Create(250d, 8d),
            Tuple.Create(300d, 10d),
            Tuple.Create(400d, 12d),
            Tuple.Create(500d, 15d),
            Tuple.Create(600d, 17d),
            Tuple.Create(800d, 21d),
            Tuple.Create(1000d, 25d),
        });

        private readonly ValueInterpolator _d800Flexible = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 0.5),
            Tuple.Create(100d, 0.9),
            Tuple.Create(150d, 1.3),
            Tuple.Create(200d, 1.7),
            Tuple.Create(250d, 2.2),
            Tuple.Create(300d, 2.6),
            Tuple.Create(400d, 3.5),
            Tuple.Create(500d, 4.4),
            Tuple.Create(600d, 5.3),
            Tuple.Create(800d, 7.1),
            Tuple.Create(1000d, 8.9),
        });

        private readonly ValueInterpolator _d1000Flexible = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 0.2),
            Tuple.Create(100d, 0.3),
            Tuple.Create(150d, 0.5),
            Tuple.Create(200d, 0.6),
            Tuple.Create(250d, 0.7),
            Tuple.Create(300d, 0.9),
            Tuple.Create(400d, 1.2),
            Tuple.Create(500d, 1.5),
            Tuple.Create(600d, 1.8),
            Tuple.Create(800d, 2.4),
            Tuple.Create(1000d, 3d),
        });

        /// <summary>
        /// Rigid tables are close to linear in length: 400-class gives 11.4 per 50 m, so 300 m
        /// gives 68.4 and 600 m gives 136.8.
        /// </summary>
        private readonly ValueInterpolator _d400Rigid = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 11.4),
            Tuple.Create(100d, 22.8),
            Tuple.Create(150d, 34.2),
            Tuple.Create(200d, 45.6),
            Tuple.Create(250d, 57d),
            Tuple.Create(300d, 68.4),
            Tuple.Create(400d, 91.2),
            Tuple.Create(500d, 114d),
            Tuple.Create(600d, 136.8),
            Tuple.Create(800d, 182.4),
            Tuple.Create(1000d, 228d),
        });

        private readonly ValueInterpolator _d500Rigid = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 2.9),
            Tuple.Create(100d, 5.8),
            Tuple.Create(150d, 8.7),
            Tuple.Create(200d, 11.6),
            Tuple.Create(250d, 14.5),
            Tuple.Create(300d, 17.4),
            Tuple.Create(400d, 23.2),
            Tuple.Create(500d, 29d),
            Tuple.Create(600d, 34.8),
            Tuple.Create(800d, 46.4),
            Tuple.Create(1000d, 58d),
        });

        private readonly ValueInterpolator _d600Rigid = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 1.25),
            Tuple.Create(100d, 2.5),
            Tuple.Create(150d, 3.75),
            Tuple.Create(200d, 5d),
            Tuple.Create(250d, 6.25),
            Tuple.Create(300d, 7.5),
            Tuple.Create(400d, 10d),
            Tuple.Create(500d, 12.5),
            Tuple.Create(600d, 15d),
            Tuple.Create(800d, 20d),
            Tuple.Create(1000d, 25d),
        });

        private readonly ValueInterpolator _d800Rigid = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 0.3),
            Tuple.Create(100d, 0.6),
            Tuple.Create(150d, 0.9),
            Tuple.Create(200d, 1.2),
            Tuple.Create(250d, 1.5),
            Tuple.Create(300d, 1.8),
            Tuple.Create(400d, 2.4),
            Tuple.Create(500d, 3d),
            Tuple.Create(600d, 3.6),
            Tuple.Create(800d, 4.8),
            Tuple.Create(1000d, 6d),
        });

        private readonly ValueInterpolator _d1000Rigid = new ValueInterpolator(new Tuple<double, double>[]
        {
            Tuple.Create(50d, 0.08),
            Tuple.Create(100d, 0.16),
            Tuple.Create(150d, 0.24),
            Tuple.Create(200d, 0.32),
            Tuple.Create(250d, 0.4),
            Tuple.Create(300d, 0.48),
            Tuple.Create(400d, 0.64),
            Tuple.Create(500d, 0.8),
            Tuple.Create(600d, 0.96),
            Tuple.Create(800d, 1.28),
            Tuple.Create(1000d, 1.6),
        });

        /// <summary>
        /// Section length s used in the rigid leakage formula. It starts at 10, and the property
        /// setter keeps it positive.
        /// </summary>
        private double _ductSectionLength = 10;

        /// <summary>
        /// The DuctSectionLength getter caps against this field. It keeps its initial 50 here and
        /// is separate from the DuctTotalLength property.
        /// </summary>
        private double _ductTotalLength = 50;

        /// <summary>
        /// The getter returns the smaller of the stored section length and _ductTotalLength. With
        /// the defaults it gives 10, and a set value of 80 reads back as 50. So s always lies above
        /// 0 and at most 50.
        /// </summary>
        public double DuctSectionLength
        {
            get => _ductSectionLength <= _ductTotalLength ? _ductSectionLength : _ductTotalLength;
            set
            {
                // Zero or negative values are ignored, leaving the previous length. This keeps the
                // division by s in LeakageFactor away from zero.
                if (value <= 0)
                {
                    return;
                }

                _ductSectionLength = value;
            }
        }

        public static readonly Guid IdValue = new Guid("548b4b00-53c4-4a00-9c2f-251b1999e7aa");

        public Guid Id => IdValue;

        public DuctTypes DuctType { get; set; }
        /// <summary>
        /// This method only takes part when the globally selected calculation method is Dalnora.
        /// </summary>
        public bool IsApplicable => AirService.Default.MethodId == DalnoraMethod.IdValue;
        public int Priority => 2;
        /// <summary>
        /// These duct settings are overwritten by InitializeProperties on every LeakageFactor or
        /// Resistance call, so values set from outside last only until the next call.
        /// </summary>
        public bool HasDuct { get; set; }
        public double DuctDiameter { get; set; }
        public double DuctTotalLength { get; set; }
        public int Duct90Turns { get; set; }
        public int Duct45Turns { get; set; }
        public int Duct45Taps { get; set; }
        public int Duct60Tees { get; set; }
        public Stretchings DuctStretching { get; set; }
        public bool HasHole { get; set; }
        public double HoleDiameter { get; set; }
        public double HoleLength { get; set; }

        /// <summary>
        /// Picks the force-fan or exhaust-fan set of component properties, depending on isForceFan.
        /// Every duct and hole setting is copied, so nothing carries over from a previous component
        /// or fan side.
        /// </summary>
        private void InitializeProperties(IAirComponent component, bool isForceFan)
        {
            if (isForceFan)
            {
                DuctType = AirComponentProps.ForceFanDuctType(component);
                HasDuct = AirComponentProps.ForceFanHasDuct(component);
                DuctTotalLength = AirComponentProps.ForceFanDuctLength(component);
                Duct90Turns = AirComponentProps.ForceFanDuct90Turns(component);
                Duct45Turns = AirComponentProps.ForceFanDuct45Turns(component);
                DuctDiameter = AirComponentProps.ForceFanDuctDiameter(component);
                Duct45Taps = AirComponentProps.ForceFanDuct45Taps(component);
                Duct60Tees = AirComponentProps.ForceFanDuct60Tees(component);
                DuctStretching = AirComponentProps.ForceFanDuctStretching(component);
                HasHole = AirComponentProps.ForceFanDuctHasHole(component);
                HoleDiameter = AirComponentProps.ForceFanHoleDiameter(component);
                HoleLength = AirComponentProps.ForceFanHoleLength(component);
            }
            else
            {
                DuctType = AirComponentProps.ExhaustFanDuctType(component);
                HasDuct = AirComponentProps.ExhaustFanHasDuct(component);
                DuctTotalLength = AirComponentProps.ExhaustFanDuctLength(component);
                Duct90Turns = AirComponentProps.ExhaustFanDuct90Turns(component);
                Duct45Turns = AirComponentProps.ExhaustFanDuct45Turns(component);
                DuctDiameter = AirComponentProps.ExhaustFanDuctDiameter(component);
                Duct45Taps = AirComponentProps.ExhaustFanDuct45Taps(component);
                Duct60Tees = AirComponentProps.ExhaustFanDuct60Tees(component);
                DuctStretching = AirComponentProps.ExhaustFanDuctStretching(component);
                HasHole = AirComponentProps.ExhaustFanDuctHasHole(component);
                HoleDiameter = AirComponentProps.ExhaustFanHoleDiameter(component);
                HoleLength = AirComponentProps.ExhaustFanHoleLength(component);
            }
        }

        /// <summary>
        /// Returns 1.0 for any component and either fan side, so the fan flow is not scaled here.
        /// </summary>
        public double FanQFactor(IAirComponent component, bool isForceFan) => 1.0;
        public double LeakageFactor(IAirComponent component, bool isForceFan, double requiredQ)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            // Must run before the HasDuct and DuctType checks below, because they read the values
            // it loads.
            InitializeProperties(component, isForceFan);

            // Without a duct there is no leakage, and 1 leaves the required flow unchanged.
            if (HasDuct == false)
            {
                return 1d;
            }

            switch (DuctType)
            {
                case DuctTypes.Flexible:
                    return _leakageK.Value(DuctTotalLength);
                case DuctTypes.Rigid:
                {
                    // Resistance reloads the same properties with the same arguments, so l, d and
                    // the fitting counts below still match this component.
                    var r = Resistance(component, isForceFan);
                    const double t = 2e-3;
                    var l = DuctTotalLength;
                    var s = DuctSectionLength;
                    double d = DuctDiameter;
                    // For example, a rigid 0.6 m duct 300 long with no fittings and normal
                    // stretching gives r = 7.5 from the 600-class rigid table. With s = 10,
                    // mainPart = (1/3) × 0.002 × 300 × 0.6 / 10 × √7.5 ≈ 0.0329, and the leakage
                    // is 1.0329² ≈ 1.067.
                    var mainPart = 1.0 / 3.0 * t * l * d / s * Math.Sqrt(r);
                    var leakage = Math.Pow(mainPart + 1.0, 2.0);
                    return leakage;
                }
                default:
                    // Any DuctType other than Flexible or Rigid throws, even though a duct is
                    // present.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The result is the table or manual duct resistance, plus the hole term. With no duct and
        /// no hole it returns 0.
        /// </summary>
        public double Resistance(IAirComponent component, bool isForceFan)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            InitializeProperties(component, isForceFan);
            var resistance = 0.0;
            if (HasDuct)
            {
                // A manually set resistance replaces the table value and all fitting terms. The
                // hole term is still added afterwards.
                if (AirComponentProps.DuctResistanceSetManually(component))
                {
                    resistance = AirComponentProps.GetDuctResistance(component);
                }
                else
                {
                    double simpleR;
                    // A Weak stretching scales only the table value by 0.6. The fitting terms are
                    // added unscaled.
                    var stretchingFactor = DuctStretching == Stretchings.Weak ? 0.6 : 1.0;
                    // Diameter bands are half-open. Below 0.5 uses the 400 tables, [0.5, 0.6) the
                    // 500 tables, [0.6, 0.8) the 600 tables, [0.8, 1.0) the 800 tables, and 1.0 or
                    // more the 1000 tables. For example, 0.7 falls in the 600 band.
                    if (DuctDiameter < 0.5)
                    {
                        simpleR = DuctType == DuctTypes.Flexible ? _d400Flexible.Value(DuctTotalLength) : _d400Rigid.Value(DuctTotalLength);
                        // For example, a 0.4 flexible duct 100 long with weak stretching and two
                        // 90° turns gives 0.6 × 27 + 25 × 2 = 66.2.
                        resistance = stretchingFactor * simpleR + 12.5 * Duct45Turns + 25 * Duct90Turns + 10 * Duct60Tees + 20 * Duct45Taps;
                    }
                    else if (DuctDiameter < 0.6)
                    {
                        simpleR = DuctType == DuctTypes.Flexible ? _d500Flexible.Value(DuctTotalLength) : _d500Rigid.Value(DuctTotalLength);
                        resistance = stretchingFactor * simpleR + 5 * Duct45Turns + 10 * Duct90Turns + 4 * Duct60Tees + 7.5 * Duct45Taps;
                    }
                    else if (DuctDiameter < 0.8)
                    {
                        simpleR = DuctType == DuctTypes.Flexible ? _d600Flexible.Value(DuctTotalLength) : _d600Rigid.Value(DuctTotalLength);
                        // The 600, 800 and 1000 bands share the same fitting coefficients; only
                        // the table differs. For example, 0.6 × 10 + 5 × 2 = 16 for a weakly
                        // stretched 300-long flexible 600-class duct with two 90° turns.
                        resistance = stretchingFactor * simpleR + 2.5 * Duct45Turns + 5 * Duct90Turns + 2 * Duct60Tees + 3.5 * Duct45Taps;
                    }
                    else if (DuctDiameter < 1.0)
                    {
                        simpleR = DuctType == DuctTypes.Flexible ? _d800Flexible.Value(DuctTotalLength) : _d800Rigid.Value(DuctTotalLength);
                        resistance = stretchingFactor * simpleR + 2.5 * Duct45Turns + 5 * Duct90Turns + 2 * Duct60Tees + 3.5 * Duct45Taps;
                    }
                    else
                    {
                        simpleR = DuctType == DuctTypes.Flexible ? _d1000Flexible.Value(DuctTotalLength) : _d1000Rigid.Value(DuctTotalLength);
                        resistance = stretchingFactor * simpleR + 2.5 * Duct45Turns + 5 * Duct90Turns + 2 * Duct60Tees + 3.5 * Duct45Taps;
                    }
                }
            }

            // Added whether or not there is a duct. A zero HoleDiameter makes the double divisions
            // produce infinity.
            if (HasHole)
            {
                // For example, a hole diameter of 0.5 and a hole length of 10 give 0.2 / 0.0625 +
                // 0.00325 × 10 / 0.03125 = 3.2 + 1.04 = 4.24.
                resistance += 0.2 / Math.Pow(HoleDiameter, 4.0) + 0.00325 * HoleLength / Math.Pow(HoleDiameter, 5.0);
            }

            return resistance;
        }

        public IDuctPropertiesSection CreatePropsUI() => new DalnoraDuctProps();
    }
}
