/*
 * Computes the air resistance and leakage factor of a fan duct. The Resistance and LeakageFactor
 * overloads that take a component first copy its force-fan or exhaust-fan duct settings from
 * AirComponentProps into this instance's properties, then the parameterless overloads dispatch on
 * DuctType: flexible ducts read tables by equivalent length or section count, rigid ducts use
 * formulas built on a friction table. When IoC.MethodCalculatingAmountAir is one of the listed
 * methods, both duct types take leakage from CalculateTalrifenLeakage instead. Each loading call
 * overwrites the properties, and the parameterless overloads use whatever values were last loaded
 * or set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using Newtonsoft.Json;  
using System.Windows.Documents;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements 
{
    internal class StandardDuctMethod : IDuctCalculationMethod
    {
        /// <summary>
        /// Resistance returned for flexible ducts under 0.3 m in diameter, and the MaxValue given,
        /// together with ReturnMaxValue, to each flexible-duct resistance table.
        /// </summary>
        public const double MaxResistance = 1000.0;

        #region Props

        /// <summary>
        /// Defaults used until a positive length is assigned; the setters below ignore zero and
        /// negative values, so both lengths stay above zero, which the divisions by section length
        /// rely on.
        /// </summary>
        private double _ductTotalLength    = 50.0;
        private double _ductSectionLength = 10.0;

        /// <summary>
        /// Picks the force-fan or exhaust-fan set of getters and copies all seven values; because
        /// the length setters drop non-positive values, a component reporting a zero length leaves
        /// the previous length in place, e.g. 50 m on a fresh instance.
        /// </summary>
        private void InitialiazeProperties(IAirComponent component, bool isForceFan)
        {
            if (isForceFan)
            {
                DuctTotalLength = AirComponentProps.ForceFanDuctLength(component);
                DuctSectionLength = AirComponentProps.ForceFanDuctSectionLength(component);
                DuctType = AirComponentProps.ForceFanDuctType(component);
                Duct90Turns = AirComponentProps.ForceFanDuct90Turns(component);
                Duct45Turns = AirComponentProps.ForceFanDuct45Turns(component);
                DuctDiameter = AirComponentProps.ForceFanDuctDiameter(component);
                DuctDeterioration = AirComponentProps.ForceFanDuctDeterioration(component);
            }
            else
            {
                DuctTotalLength = AirComponentProps.ExhaustFanDuctLength(component);
                DuctSectionLength = AirComponentProps.ExhaustFanDuctSectionLength(component);
                DuctType = AirComponentProps.ExhaustFanDuctType(component);
                Duct90Turns = AirComponentProps.ExhaustFanDuct90Turns(component);
                Duct45Turns = AirComponentProps.ExhaustFanDuct45Turns(component);
                DuctDiameter = AirComponentProps.ExhaustFanDuctDiameter(component);
                DuctDeterioration = AirComponentProps.ExhaustFanDuctDeterioration(component);
            }
        }

        /// <summary>
        /// Length of round shaft, m
        /// </summary>
        public double DuctTotalLength
        {
            get { return _ductTotalLength; }
            set
            {
                if (value > 0.0)
                    _ductTotalLength = value;
            }
        }

        /// <summary>
        /// Length of a single section, m
        /// </summary>
        public double DuctSectionLength
        {
            get
            {
                // Clamped to the total length: with a total of 8 m and sections of 10 m this
                // returns 8, so the duct counts as a single section.
                return _ductSectionLength <= _ductTotalLength ? _ductSectionLength : _ductTotalLength;
            }
            set
            {
                if (value > 0.0)
                    _ductSectionLength = value;
            }
        }

        /// <summary>
        /// Round shaft type: flexible or rigid
        /// </summary>
        public DuctTypes DuctType { get; set;}

        /// <summary>
        /// Number of turns, angle 90, pcs
        /// </summary>
        public int Duct90Turns { get; set;}

        /// <summary>
        /// Number of turns, angle 45, pcs
        /// </summary>
        public int Duct45Turns { get; set;}

        /// <summary>
        /// Diameter of round shaft
        /// </summary>
        public double DuctDiameter { get; set;}

        /// <summary>
        /// Degree of shaft deterioration
        /// </summary>
        public DuctDeteriorations DuctDeterioration { get; set; }

        #endregion

        #region Interface implementation

        /// <summary>
        /// Fixed answers: the method is always applicable, has priority 1, and FanQFactor returns
        /// 1.0 whatever component or fan side is passed.
        /// </summary>
        public Guid Id                      { get { return StandardDuctMethod.IdValue; } }
        public bool IsApplicable            { get { return true; } }
        public int Priority                 { get { return 1; } }
        public double FanQFactor(IAirComponent component, bool isForceFan) { return 1.0; }

        public double Resistance(IAirComponent component, bool isForceFan)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            // Loads the duct settings before computing, so the result reflects this component and
            // the chosen fan side; the loaded values remain on the instance afterwards.
            InitialiazeProperties(component, isForceFan);

            return Resistance();
        }

        public double Resistance()
        {
            switch (DuctType)
            {
                case DuctTypes.Flexible:
                    return FlexibleDuctResistance();
                case DuctTypes.Rigid:
                    return RigidDuctResistance();
                // Any DuctType other than Flexible or Rigid gives zero resistance.
                default:
                    return 0.0;
            }
        }

		private double FlexibleDuctResistance()
		{
            // Equivalent length is computed before the diameter bands; the band only decides which
            // table interprets it.
            double ductLength = FlexibleDuctLength();

            // Bands are half-open: 0.3 up to below 0.4 uses the 0.3 table, and so on; 0.6 up to
            // below 1.0 shares the 0.6 table and 1.0 or more uses the 1.0 table, e.g. a 0.45 m
            // duct reads _d04Values.
            if (DuctDiameter < 0.3)
            {
                return MaxResistance;
            }
            else if (DuctDiameter < 0.4)
            {
                return _d03Values.Value(ductLength);
            }
            else if (DuctDiameter < 0.5)
            {
                return _d04Values.Value(ductLength);
            }
            else if (DuctDiameter < 0.6)
            {
                return _d05Values.Value(ductLength);
            }
            else if (DuctDiameter < 1.0)
            {
                return _d06Values.Value(ductLength);
            }

            return _d10Values.Value(ductLength);
        }

        private double FlexibleDuctLength()
        {
            // Each 90-degree turn adds 20 diameters and each 45-degree turn 10: total 100 m,
            // diameter 0.5 m, two 90s and one 45 gives 100 + 20 + 5 = 125 m.
            return DuctTotalLength + 20.0 * DuctDiameter * Duct90Turns + 10.0 * DuctDiameter * Duct45Turns;
        }

        private double RigidDuctResistance()
        {
            // Base friction coefficient read from the table by diameter; None scales it by 0.75,
            // Strong by 1.25, and Average or any other value leaves it as read.
            double frictionCoefficient = _frictionValues.Value(DuctDiameter);
            switch(DuctDeterioration)
            {
                case DuctDeteriorations.None:
                    frictionCoefficient *= 0.75;
                    break;
                case DuctDeteriorations.Strong:
                    frictionCoefficient *= 1.25;
                    break;
            }         

            // Straight-run term 6.5·α·L/d⁵, with size as the circular cross-section area; each
            // 90-degree turn adds 0.035·(π/2)²/size² and each 45-degree turn 0.035·(π/4)²/size².
            // Example: d = 1.0 m, α = 0.00025 from the 1.0 row, Average, L = 100 m gives 0.1625
            // for the straight run, and one 90-degree turn adds about 0.14.
            double straightResistance = 6.5 * frictionCoefficient * DuctTotalLength / Math.Pow(DuctDiameter, 5.0);
            double size               = Math.PI * DuctDiameter * DuctDiameter / 4.0;

            return straightResistance
                + 0.035 * Math.Pow(Math.PI / 2.0, 2.0) / size / size * Duct90Turns
                + 0.035 * Math.Pow(Math.PI / 4.0, 2.0) / size / size * Duct45Turns;
        }

		public double LeakageFactor(IAirComponent component, bool isForceFan, double requiredQ = 0.0)
		{
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            // As with Resistance, the component's settings overwrite the instance properties
            // before the factor is computed.
            InitialiazeProperties(component, isForceFan);

            return LeakageFactor();
        }

        public double LeakageFactor()
        {
            switch (DuctType)
            {
                case DuctTypes.Flexible:
                    return FlexibleDuctLeakageFactor();
                case DuctTypes.Rigid:
                    return RigidDuctLeakageFactor();
                default:
                    // A DuctType that is neither flexible nor rigid gets the neutral factor 1.0.
                    return 1.0;
            }

        }

		private double FlexibleDuctLeakageFactor()
		{
            double d = DuctDiameter;
            double l = DuctTotalLength;
            double s = DuctSectionLength;
            // Section count rounded half away from zero: 50 m in 10 m sections gives 5, and 45 m
            // gives 4.5, which rounds to 5.
            int n = (int)Math.Round(l / s, 0, MidpointRounding.AwayFromZero);

            // For the listed calculation methods the formula with coefficient 0.005 replaces the
            // leakage tables.
            if(_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                return CalculateTalrifenLeakage(coefficient : 0.005);
            }
            else
            {
                // These tables are keyed by section count, not length: diameters below 1.0 m read
                // _d046Leakages, e.g. 5 sections match its row for 5, which holds 1.05.
                if (d < 1.0)
                {
                    return _d046Leakages.Value(n);
                }

                return _d10Leakages.Value(n);
            }
        }

        private double RigidDuctLeakageFactor()
        {
            // Rigid leakage depends on the duct's own resistance, so it is computed first from the
            // same properties.
            double rshaft = RigidDuctResistance();

            double b = 0.0;
            // Leakage coefficient b by deterioration: 0.005 strong, 0.002 average, 0.001 none; any
            // other value keeps 0, which makes the formula below give exactly 1.
            switch (DuctDeterioration)
            {
                case DuctDeteriorations.Strong:
                    b = 0.005;
                    break;
                case DuctDeteriorations.Average:
                    b = 0.002;
                    break;
                case DuctDeteriorations.None:
                    b = 0.001;
                    break;
            }

            double l = DuctTotalLength;
            double d = DuctDiameter;
            double z = DuctSectionLength;

            if(_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                return CalculateTalrifenLeakage(coefficient : 0.003);
            }
            else
            {
                // Factor (b·d·l/z/3·√R + 1)²: with b = 0.002, d = 1 m, l = 100 m, z = 10 m and R =
                // 0.1625 this is about 1.0054.
                return Math.Pow(b * d * l / z / 3.0 * Math.Sqrt(rshaft) + 1, 2.0);
            }
        }

        private double CalculateTalrifenLeakage(double coefficient)
        {
            // Builds its own resistance from the given coefficient instead of the friction table,
            // over the same equivalent length as flexible ducts, then squares the same expression
            // as the rigid formula with the coefficient in place of b. Example: coefficient 0.005,
            // 50 m, 0.5 m diameter, no turns, 10 m sections gives resistance 52 and a factor of
            // about 1.061.
            double resistance = 6.5 * coefficient * (DuctTotalLength + 10.0 * DuctDiameter * Duct45Turns + 20 * DuctDiameter * Duct90Turns) 
                / Math.Pow(DuctDiameter, 5.0);

            return Math.Pow(coefficient * DuctDiameter * (DuctTotalLength / DuctSectionLength) / 3.0 * Math.Sqrt(resistance) + 1, 2.0);
        }

		public IDuctPropertiesSection CreatePropsUI()
        {
            // Returns a new DuctProps on each call.
            return new DuctProps();
        }

        #endregion

        #region Coefficient values

        /// <summary>
        /// Flexible-duct resistance keyed by equivalent length in metres, one table per diameter
        /// band; this band has only two rows.
        /// </summary>
        private ValueInterpolator _d03Values = new ValueInterpolator(new[]
            {
                Tuple.Create(50.0, 60.0),
                Tuple.Create(100.0, 120.0)
            }) { ReturnMaxValue = true, MaxValue = MaxResistance };

        private ValueInterpolator _d04Values = new ValueInterpolator(new[]
            {
                Tuple.Create(50.0, 16.0),
                Tuple.Create(100.0, 30.0),
                Tuple.Create(150.0, 43.0),
                Tuple.Create(200.0, 56.0),
                Tuple.Create(250.0, 69.0),
                Tuple.Create(300.0, 81.0),
                Tuple.Create(400.0, 102.0),
                Tuple.Create(500.0, 123.0),
                Tuple.Create(600.0, 142.0),
                Tuple.Create(700.0, 161.0),
                Tuple.Create(800.0, 179.0)
            }) { ReturnMaxValue = true, MaxValue = MaxResistance };

        private ValueInterpolator _d05Values = new ValueInterpolator(new[]
            {
                Tuple.Create(50.0, 5.0),
                Tuple.Create(100.0, 10.0),
                Tuple.Create(150.0, 14.0),
                Tuple.Create(200.0, 18.0),
                Tuple.Create(250.0, 22.0),
                Tuple.Create(300.0, 26.0),
                Tuple.Create(400.0, 33.0),
                Tuple.Create(500.0, 40.0),
                Tuple.Create(600.0, 47.0),
                Tuple.Create(700.0, 53.0),
                Tuple.Create(800.0, 59.0),
                Tuple.Create(900.0, 64.0),
                Tuple.Create(1000.0, 71.0),
                Tuple.Create(1200.0, 82.0),
                Tuple.Create(1400.0, 91.0),
                Tuple.Create(1600.0, 98.0),
                Tuple.Create(1800.0, 107.0),
                Tuple.Create(2000.0, 115.0)
            }) { ReturnMaxValue = true, MaxValue = MaxResistance };

        private ValueInterpolator _d06Values = new ValueInterpolator(new[]
            {
                Tuple.Create(50.0, 2.0),
                Tuple.Create(100.0, 4.0),
                Tuple.Create(150.0, 5.5),
                Tuple.Create(200.0, 7.0),
                Tuple.Create(250.0, 8.5),
                Tuple.Create(300.0, 10.0),
                Tuple.Create(400.0, 13.0),
                Tuple.Create(500.0, 15.0),
                Tuple.Create(600.0, 18.0),
                Tuple.Create(700.0, 20.0),
                Tuple.Create(800.0, 22.5),
                Tuple.Create(900.0, 23.8),
                Tuple.Create(1000.0, 28.0),
                Tuple.Create(1200.0, 32.0),
                Tuple.Create(1400.0, 36.0),
                Tuple.Create(1600.0, 40.0),
                Tuple.Create(1800.0, 45.0),
                Tuple.Create(2000.0, 50.0)
            }) { ReturnMaxValue = true, MaxValue = MaxResistance };

        private ValueInterpolator _d10Values = new ValueInterpolator(new[]
            {
                Tuple.Create(50.0, 0.4),
                Tuple.Create(100.0, 0.8),
                Tuple.Create(150.0, 1.1),
                Tuple.Create(200.0, 1.5),
                Tuple.Create(250.0, 2.0),
                Tuple.Create(300.0, 2.4),
                Tuple.Create(400.0, 3.1),
                Tuple.Create(500.0, 4.0),
                Tuple.Create(600.0, 4.5),
                Tuple.Create(700.0, 5.0),
                Tuple.Create(800.0, 5.5),
                Tuple.Create(900.0, 6.0),
                Tuple.Create(1000.0, 7.0),
                Tuple.Create(1200.0, 8.0),
                Tuple.Create(1400.0, 9.0),
                Tuple.Create(1600.0, 9.5),
                Tuple.Create(1800.0, 10.0),
                Tuple.Create(2000.0, 15.0)
            }) { ReturnMaxValue = true, MaxValue = MaxResistance };

        /// <summary>
        /// Friction coefficient keyed by diameter in metres from 0.4 to 1.2, read by
        /// RigidDuctResistance; unlike the resistance tables it sets no maximum value.
        /// </summary>
        private ValueInterpolator _frictionValues = new ValueInterpolator(new[]
            {
                Tuple.Create(0.4, 0.00036),
                Tuple.Create(0.5, 0.00035),
                Tuple.Create(0.6, 0.00035),
                Tuple.Create(0.7, 0.00030),
                Tuple.Create(0.8, 0.00029),
                Tuple.Create(0.9, 0.00028),
                Tuple.Create(1.0, 0.00025),
                Tuple.Create(1.2, 0.00024)
            });

        /// <summary>
        /// Leakage factors keyed by section count, read for flexible ducts under 1.0 m; from 100
        /// sections upward its rows match _d10Leakages.
        /// </summary>
        private ValueInterpolator _d046Leakages = new ValueInterpolator(new[]
            {
                Tuple.Create(4.0, 1.04),
                Tuple.Create(5.0, 1.05),
                Tuple.Create(8.0, 1.07),
                Tuple.Create(11.0, 1.11),
                Tuple.Create(14.0, 1.15),
                Tuple.Create(17.0, 1.19),
                Tuple.Create(20.0, 1.23),
                Tuple.Create(25.0, 1.30),
                Tuple.Create(35.0, 1.33),
                Tuple.Create(45.0, 1.43),
                Tuple.Create(55.0, 1.54),
                Tuple.Create(60.0, 1.76),
                Tuple.Create(75.0, 2.09),
                Tuple.Create(100.0, 2.63),
                Tuple.Create(120.0, 3.23),
                Tuple.Create(140.0, 4.0),
                Tuple.Create(160.0, 4.75),
                Tuple.Create(180.0, 6.25),
                Tuple.Create(200.0, 7.15)
            });

        /// <summary>
        /// Leakage factors by section count for flexible ducts 1.0 m and wider, starting at 10
        /// sections.
        /// </summary>
        private ValueInterpolator _d10Leakages = new ValueInterpolator(new[]
            {
                Tuple.Create(10.0, 1.07),
                Tuple.Create(20.0, 1.13),
                Tuple.Create(30.0, 1.22),
                Tuple.Create(40.0, 1.32),
                Tuple.Create(50.0, 1.41),
                Tuple.Create(60.0, 1.54),
                Tuple.Create(70.0, 1.72),
                Tuple.Create(80.0, 1.96),
                Tuple.Create(90.0, 2.27),
                Tuple.Create(100.0, 2.63),
                Tuple.Create(120.0, 3.23),
                Tuple.Create(140.0, 4.0),
                Tuple.Create(160.0, 4.75),
                Tuple.Create(180.0, 6.25),
                Tuple.Create(200.0, 7.15)
            });

        #endregion

        /// <summary>
        /// Ids of the calculation methods, compared with IoC.MethodCalculatingAmountAir, under
        /// which both duct types take CalculateTalrifenLeakage instead of the tables or the rigid
        /// formula.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid>()
        {
            TalnahskoeMethod.IdValue,
            OctyabrskoeMethod.IdValue,
            Galravex1Method.IdValue,
            GorozubovskoeMethod.IdValue,
            KalargonskoeMethod.IdValue
        };

        /// <summary>
        /// Static id returned by Id, readable without an instance.
        /// </summary>
        public static readonly Guid IdValue = new Guid("21e56988-ff57-420c-8701-dc1cbe79a687");
    }
}
