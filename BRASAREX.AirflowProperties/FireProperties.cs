/*
 * Reads, writes and calculates the fire-source properties of a network item. Each value is kept as
 * an invariant-culture string in the item's CustomFields under the "Fire.*" keys. Getters fall
 * back to built-in defaults when a field is absent, and the numeric setters reject negative
 * values. For UserDefined mode, the item-level CalculateFireTemperature returns the stored
 * temperature. For any other mode, it hands the stored heat release to the rib overload, which
 * adds that heat to the mean node air temperature, spread over the rib's mass air flow and capped
 * at 1200.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public static class FireProperties
    {
        #region Поля

        /// <summary>
        /// Used both as the fallback temperature and, in the rib overload, as a factor of 1000
        /// applied twice.
        /// </summary>
        private const double DefaultFireTemperature = 1000;
        private const double DefaultFirePowerRelease = 5;
        private const double SpecificAirHeat = 1005; // Дж/(кг·°C)
        /// <summary>
        /// Upper bound on any calculated temperature. It is also the result when the rib carries no
        /// air mass.
        /// </summary>
        private const double MaxFireTemperature = 1200;

        public const int FireCode = 217;
        public const string FireTemperatureProperty = "Fire.FireTemperature";
        public const string FirePowerReleaseProperty = "Fire.FirePowerRelease";
        public const string FireTCalculationTypeProperty = "Fire.TCalculationType";

        #endregion Поля

        #region FireTemperature

        /// <summary> Получает температуру очага пожара. </summary>
        public static double FireTemperature(this IRibItem fire)
        {
            if (fire == null) throw new ArgumentNullException("fire");

            if (fire.CustomFields.HasField(FireTemperatureProperty))
            {
                // If the field exists but holds null, the default's text is parsed instead.
                // Invariant parsing keeps the dot as the decimal separator under any current
                // culture.
                return double.Parse(fire.CustomFields[FireTemperatureProperty] ?? DefaultFireTemperature.ToString(), NumberFormatInfo.InvariantInfo);
            }

            return DefaultFireTemperature;
        }

        /// <summary> Задает температуру очага пожара. </summary>
        public static void SetFireTemperature(this IRibItem fire, double value)
        {
            if (fire == null) throw new ArgumentNullException("fire");
            if (value < 0) throw new ArgumentOutOfRangeException("value");

            fire.CustomFields[FireTemperatureProperty] = value.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region FireTCalculationType

        /// <summary> Получает метод расчета температуры очага пожара. </summary>
        public static FireTCalculationTypes FireTCalculationType(this IRibItem fire)
        {
            if (fire == null) throw new ArgumentNullException("fire");

            var type = fire.CustomFields[FireTCalculationTypeProperty];

            // No stored value means ByPower. The setter writes the enum's integer, and Enum.Parse
            // accepts that numeric text as well as a member name.
            return type == null ? FireTCalculationTypes.ByPower : (FireTCalculationTypes)Enum.Parse(typeof(FireTCalculationTypes), type);
        }

        /// <summary> Задает метод расчета температуры очага пожара. </summary>
        public static void SetFireTCalculationType(this IRibItem fire, FireTCalculationTypes type)
        {
            if (fire == null) throw new ArgumentNullException("fire");

            fire.CustomFields[FireTCalculationTypeProperty] = ((int)type).ToString();
        }

        #endregion

        #region CalculateFireTemperature

        /// <summary> Считает температуру очага пожара. </summary>
        public static double CalculateFireTemperature(this IRibItem fire)
        {
            if (fire == null) throw new ArgumentNullException("fire");

            var calculationType = fire.FireTCalculationType();
            // Every mode other than UserDefined, including the ByPower default, goes through the
            // rib calculation with the stored or default power.
            if (calculationType == FireTCalculationTypes.UserDefined)
            {
                return fire.FireTemperature();
            }
            return fire.Rib.CalculateFireTemperature(fire.FirePowerRelease());
        }

        /// <summary> Считает температуру очага пожара заданной мощности (МВт) в выработке. </summary>
        public static double CalculateFireTemperature(this IRib rib, double firePowerRelease)
        {
            // Converts megawatts to watts: 5 MW × 1000 × 1000 = 5,000,000 W.
            var power = firePowerRelease * DefaultFireTemperature * DefaultFireTemperature;

            // The temperature of the incoming air is taken as the average of the two end nodes.
            var tAir = (rib.FromNode.AirT() + rib.ToNode.AirT()) / 2;

            var velocity = rib.AirVelocity();
            var area = rib.CrossSectionArea();
            // Mass flow in kg/s. With a density of 1.2, a velocity of 2 m/s and an area of 10 m²,
            // the flow is 24 kg/s. Then 5,000,000 / (1005 × 24) ≈ 207 °C is added to a 20 °C mean,
            // giving about 227 °C, which is under the cap.
            var mass = AirOptions.Default.AirDensity * velocity * area;
            // Only an exactly zero mass flow skips the division, and the cap is returned in that
            // case.
            if (mass.CompareTo(0) != 0)
            {
                return Math.Min(power / (SpecificAirHeat * mass) + tAir, MaxFireTemperature);
            }
            return MaxFireTemperature;
        }

        #endregion

        #region FirePowerRelease

        /// <summary> Отдает мощность тепловыделения, в МВт. </summary>
        public static double FirePowerRelease(this IRibItem fire)
        {
            if (fire == null) throw new ArgumentNullException("fire");

            if (fire.CustomFields.HasField(FirePowerReleaseProperty))
            {
                // Uses the same null-tolerant, culture-independent parsing as the temperature
                // getter, with a default of 5 MW.
                return double.Parse(fire.CustomFields[FirePowerReleaseProperty] ?? DefaultFirePowerRelease.ToString(), NumberFormatInfo.InvariantInfo);
            }

            return DefaultFirePowerRelease;
        }

        /// <summary> Задает мощность тепловыделения, в МВт. </summary>
        public static void SetFirePowerRelease(this IRibItem fire, double value)
        {
            if (fire == null) throw new ArgumentNullException("fire");
            if (value < 0) throw new ArgumentOutOfRangeException("value");

            fire.CustomFields[FirePowerReleaseProperty] = value.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion
    }
}
