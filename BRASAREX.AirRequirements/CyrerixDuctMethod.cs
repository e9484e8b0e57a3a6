/*
 * Computes duct leakage and resistance figures for fans under the Cyrerix air method. Each public
 * calculation first copies one fan's duct settings from the component into this object's
 * properties, then works only from those properties. The force-fan or exhaust-fan set is chosen by
 * the flag. Resistance is read from one of three length-to-resistance tables chosen by duct
 * diameter, plus fixed amounts per fitting and an optional hole term. Leakage is read from its own
 * table keyed by duct length.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Метод расчета воздуховода
    /// </summary>
    internal class CyrerixDuctMethod : IDuctCalculationMethod
    {
        /// <summary>
        /// Fixed identifier for this duct method.
        /// </summary>
        public static readonly Guid IdValue = new Guid("7310c3c6-1d26-4848-b08b-75a7f77b2829");

        public Guid Id => IdValue;

        /// <summary>
        /// Applies only when the current air calculation method is the Cyrerix method.
        /// </summary>
        public bool IsApplicable => AirService.Default.MethodId == CyrerixMethod.IdValue;

        /// <summary>
        /// Fixed priority reported through IDuctCalculationMethod.
        /// </summary>
        public int Priority => 2;

        #region Properties

        /// <summary>
        /// Gates both the leakage table and the table-based resistance; these properties hold the
        /// settings of the component most recently passed in.
        /// </summary>
        public bool HasDuct { get; set; }

        /// <summary>
        /// Диаметр рамки
        /// </summary>
        public double DuctDiameter { get; set; }

        /// <summary>
        /// Длина рамки
        /// </summary>
        public double DuctTotalLength { get; set; }

        /// <summary>
        /// Поворотов 90 градусов
        /// </summary>
        public int Duct90Turns { get; set; }

        /// <summary>
        /// Поворотов 45 градусов
        /// </summary>
        public int Duct45Turns { get; set; }

        /// <summary>
        /// Отводов 45 градусов
        /// </summary>
        public int Duct45Taps { get; set; }

        /// <summary>
        /// Тройники 60 градусов
        /// </summary>
        public int Duct60Tees { get; set; }

        /// <summary>
        /// Растянутость рамки
        /// </summary>
        public Stretchings DuctStretching { get; set; }

        /// <summary>
        /// Есть задымление
        /// </summary>
        public bool HasHole { get; set; }

        /// <summary>
        /// Диаметрие задымления
        /// </summary>
        public double HoleDiameter { get; set; }

        /// <summary>
        /// Длина задымления
        /// </summary>
        public double HoleLength { get; set; }

        #endregion
            
        /// <summary>
        /// Overwrites every property from the component, so values left from an earlier component
        /// never leak into the next calculation; the flag picks the force-fan or the exhaust-fan
        /// set of settings.
        /// </summary>
        void InitializeProperties(IAirComponent component, bool isForceFan)
        {
            if (isForceFan)
            {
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
        /// Always returns 1, a neutral multiplier, whatever the component or fan kind.
        /// </summary>
        public double FanQFactor(IAirComponent component, bool isForceFan)
        {
            return 1d;
        }

        /// <summary>
        /// Reloads the properties, then reads the leakage coefficient at the duct length when there
        /// is a duct; with no duct it returns 1. For example, a 200 length gives the table entry
        /// 1.14.
        /// </summary>
        public double LeakageFactor(IAirComponent component, bool isForceFan, double requiredQ = 0)
        {
            // Checked first because InitializeProperties reads all settings from the component.
            if (component == null) throw new ArgumentNullException(nameof(component));

            //Инициализация параметров
            InitializeProperties(component, isForceFan);

            if (HasDuct)
            {
                //Получим коэффициент
                return _leakageK.Value(DuctTotalLength);
            }

            return 1d;
        }

        /// <summary>
        /// Sums the table resistance for the duct length, scaled by stretching, with fixed amounts
        /// per fitting and a hole term. Without a duct and without a hole the result is 0.
        /// </summary>
        public double Resistance(IAirComponent component, bool isForceFan)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));

            //Инициализация параметров
            InitializeProperties(component, isForceFan);

            // Stays 0 if there is no duct, so a hole alone still adds its term below.
            double result = 0;
            if (HasDuct)
            {
                // A weakly stretched duct multiplies only the table part by 1.6; fitting amounts
                // are not scaled.
                var weakPowerK = DuctStretching == Stretchings.Weak ? 1.6 : 1;
                // Diameter bands: below 0.5 uses the 400 table, from 0.5 up to below 0.6 uses the
                // 500 table, and 0.6 or more uses the 600 table. For example, diameter 0.45,
                // length 100 read as 27, with one 45° turn and two 90° turns, gives 27 + 12.5 + 50
                // = 89.5.
                if (DuctDiameter < 0.5)
                {
                    result =
                        weakPowerK * _d400R.Value(DuctTotalLength) +
                        12.5 * Duct45Turns +
                        25 * Duct90Turns +
                        10 * Duct60Tees +
                        20 * Duct45Taps;
                }
                else if (DuctDiameter < 0.6)
                {
                    result =
                        weakPowerK * _d500R.Value(DuctTotalLength) +
                        5 * Duct45Turns +
                        10 * Duct90Turns +
                        4 * Duct60Tees +
                        7.5 * Duct45Taps;
                }
                else
                {
                    result =
                        weakPowerK * _d600R.Value(DuctTotalLength) +
                        2.5 * Duct45Turns +
                        5 * Duct90Turns +
                        2 * Duct60Tees +
                        3.5 * Duct45Taps;
                }
            }

            // Checked on its own, not inside the duct branch, so it applies even when HasDuct is
            // false.
            if (HasHole)
            {
                // With diameter 0.5 and length 100: 0.325 / 0.03125 = 10.4 plus 0.2 / 0.0625 =
                // 3.2, adding 13.6. A zero diameter makes these double divisions give infinity
                // instead of throwing.
                result += 0.00325 * HoleLength / Math.Pow(HoleDiameter, 5) + 0.2 / Math.Pow(HoleDiameter, 4);
            }

            return result;
        }

        /// <summary>
        /// Returns a new properties editor on each call.
        /// </summary>
        public IDuctPropertiesSection CreatePropsUI()
        {
            return new CyrerixDuctProps();
        }

        /// <summary>
        /// Duct length against leakage coefficient, with lengths from 50 to 800 in ascending order.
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
        });

        /// <summary>
        /// Duct length against resistance, used for diameters below 0.5.
        /// </summary>
        private ValueInterpolator _d400R = new ValueInterpolator(new Tuple<double, double>[]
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
        });

        /// <summary>
        /// Duct length against resistance, used for diameters from 0.5 up to below 0.6.
        /// </summary>
        private ValueInterpolator _d500R = new ValueInterpolator(new Tuple<double, double>[]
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
        });

        /// <summary>
        /// Duct length against resistance, used for diameters of 0.6 and above.
        /// </summary>
        private ValueInterpolator _d600R = new ValueInterpolator(new Tuple<double, double>[]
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
        });
    }
}
