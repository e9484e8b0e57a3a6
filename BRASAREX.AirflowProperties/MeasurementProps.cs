/*
 * Gives typed access to a measurement's stored humidity, temperature, pressure, flow, velocity and
 * cross-section geometry. Each value is kept as an invariant-culture string in the measurement's
 * CustomFields under an "Air.*" key. Getters return a fixed default when a field is absent,
 * setters write the text back, and the geometry setters store negative sizes as 0.
 * CalculateCrossArea picks an area formula from the stored section type and reads the matching
 * size fields. CalculateQ multiplies that area by the stored velocity, without consulting the
 * stored Q field.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public static class MeasurementProps
    {
        #region Поля

        public const string AirVelocityField = "Air.AirVelocity";
        public const string CrossSectionTypeField = "Air.CrossSectionType";
        public const string SectionAreaField = "Air.CrossSectionArea";
        public const string CircleDiameterField = "Air.CircleDiameter";
        public const string RectangleSizeAField = "Air.RectangleSizeA";
        public const string RectangleSizeBField = "Air.RectangleSizeB";
        public const string TrapeziumSizeAField = "Air.TrapeziumSizeA";
        public const string TrapeziumSizeBField = "Air.TrapeziumSizeB";
        public const string ArcSizeAField = "Air.ArcSizeA";
        public const string ArcSizeBField = "Air.ArcSizeB";
        public const string ArcSizeCField = "Air.ArcSizeC";
        public const string QField = "Air.Q";
        public const string PressureField = "Air.Pressure";
        public const string UserDefinedAirTField = "Air.Temperature";
        public const string HumidityField = "Air.Humidity";

        #endregion

        #region RelativeHumidity

        /// <summary> Относительная влажность воздуха. </summary>
        public static double RelativeHumidity(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            string value = measurement.CustomFields[HumidityField];
            // Both null and empty text count as "no reading".
            if (!String.IsNullOrEmpty(value))
            {
                return Double.Parse(value, NumberFormatInfo.InvariantInfo);
            }

            // Default relative humidity, in percent, when nothing is stored.
            return 70;
        }

        /// <summary> Устанавливает относительную влажность воздуха. </summary>
        public static void SetRelativeHumidity(this Measurement measurement, double humidity)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            // Values outside 0–100 are dropped without an error, so any earlier stored value
            // stays.
            if (humidity < 0 || humidity > 100)
            {
                return;
            }

            measurement.CustomFields[HumidityField] = humidity.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region Temperature

        /// <summary> Температура замера. </summary>
        public static double Temperature(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            string airTemperature = measurement.CustomFields[UserDefinedAirTField];
            // Null or empty text falls back to 20 degrees.
            if (!string.IsNullOrEmpty(airTemperature))
            {
                return double.Parse(airTemperature, NumberFormatInfo.InvariantInfo);
            }

            return 20;
        }

        /// <summary> Устанавливает температуру замера. </summary>
        public static void SetTemperature(this Measurement measurement, double temperature)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            measurement.CustomFields[UserDefinedAirTField] = temperature.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region Pressure

        /// <summary> Атмосферное давление замера. </summary>
        public static double Pressure(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            string pressure = measurement.CustomFields[PressureField];
            // Missing or empty pressure reads as 0.
            if (!string.IsNullOrEmpty(pressure))
            {
                return double.Parse(pressure, NumberFormatInfo.InvariantInfo);
            }

            return 0;
        }

        /// <summary> Устанавливает атмосферное давление замера. </summary>
        public static void SetPressure(this Measurement measurement, double pressure)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            measurement.CustomFields[PressureField] = pressure.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region Q

        /// <summary> Расход, м3/с. </summary>
        public static double Q(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            // An absent field and an empty field both give 0. Only non-empty text is parsed.
            if (measurement.CustomFields.HasField(QField))
            {
                var valQ = measurement.CustomFields[QField];
                if (string.IsNullOrEmpty(valQ))
                {
                    return 0;
                }

                return double.Parse(valQ, NumberFormatInfo.InvariantInfo);
            }

            return 0;
        }

        /// <summary> Устанавливает расход, м3/с. </summary>
        public static void SetQ(this Measurement measurement, double q)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            measurement.CustomFields[QField] = q.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region AirVelocity

        /// <summary> Скорость воздушного потока, м/с. </summary>
        public static double AirVelocity(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            // A present field is parsed as invariant text, and an absent one reads as 0 m/s.
            if (measurement.CustomFields.HasField(AirVelocityField))
            {
                return double.Parse(measurement.CustomFields[AirVelocityField], NumberFormatInfo.InvariantInfo);
            }

            return 0;
        }

        /// <summary>
        /// Stores the velocity as invariant text without a range check, so negative values are
        /// kept.
        /// </summary>
        public static void SetAirVelocity(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[AirVelocityField] = value.ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region CrossSectionType

        /// <summary> Тип сечения выработки. </summary>
        public static StationCrossSectionTypes CrossSectionType(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            // The stored integer is matched against each section type. Any other number, or a
            // missing field, falls back to UserDefined, and CalculateCrossArea then uses the
            // stored area. Non-numeric text makes Int32.Parse throw.
            if (measurement.CustomFields.HasField(CrossSectionTypeField))
            {
                switch (Int32.Parse(measurement.CustomFields[CrossSectionTypeField], NumberFormatInfo.InvariantInfo))
                {
                    case (int)StationCrossSectionTypes.UserDefined:
                        {
                            return StationCrossSectionTypes.UserDefined;
                        }
                    case (int)StationCrossSectionTypes.Circle:
                        {
                            return StationCrossSectionTypes.Circle;
                        }
                    case (int)StationCrossSectionTypes.Rectangle:
                        {
                            return StationCrossSectionTypes.Rectangle;
                        }
                    case (int)StationCrossSectionTypes.Trapezium:
                        {
                            return StationCrossSectionTypes.Trapezium;
                        }
                    case (int)StationCrossSectionTypes.Arc:
                        {
                            return StationCrossSectionTypes.Arc;
                        }
                    default:
                        {
                            return StationCrossSectionTypes.UserDefined;
                        }
                }
            }

            return StationCrossSectionTypes.UserDefined;
        }

        /// <summary>
        /// Writes the enum's integer, which is the form the getter's switch compares against.
        /// </summary>
        public static void SetCrossSectionType(this Measurement measurement, StationCrossSectionTypes value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[CrossSectionTypeField] = ((int)value).ToString();
        }

        #endregion

        #region CrossSectionArea

        /// <summary> Площадь сечения, м2. </summary>
        public static double CrossSectionArea(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(SectionAreaField))
            {
                return double.Parse(measurement.CustomFields[SectionAreaField], NumberFormatInfo.InvariantInfo);
            }

            return 0;
        }

        public static void SetCrossSectionArea(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            // Negative areas are stored as 0, the same as every size setter below.
            measurement.CustomFields[SectionAreaField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region CircleDiameter

        /// <summary> Диаметр, м. </summary>
        public static double CircleDiameter(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(CircleDiameterField))
            {
                return double.Parse(measurement.CustomFields[CircleDiameterField], NumberFormatInfo.InvariantInfo);
            }

            // Defaults to 1 m, so a circle with no stored diameter has an area of π/4 ≈ 0.785 m².
            return 1.0;
        }

        public static void SetCircleDiameter(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            // A negative diameter is stored as 0, which makes the circle's area 0.
            measurement.CustomFields[CircleDiameterField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region RectangleSizeA

        /// <summary> Сторона А, м.</summary>
        public static double RectangleSizeA(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(RectangleSizeAField))
            {
                return double.Parse(measurement.CustomFields[RectangleSizeAField], NumberFormatInfo.InvariantInfo);
            }

            // With both sides defaulting to 1 m, an unset rectangle has an area of 1 m².
            return 1.0;
        }

        public static void SetRectangleSizeA(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[RectangleSizeAField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region RectangleSizeB

        /// <summary> Сторона B, м.</summary>
        public static double RectangleSizeB(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(RectangleSizeBField))
            {
                return double.Parse(measurement.CustomFields[RectangleSizeBField], NumberFormatInfo.InvariantInfo);
            }

            return 1.0;
        }

        public static void SetRectangleSizeB(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[RectangleSizeBField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region TrapeziumSizeA

        /// <summary> Сторона А (нижняя), м.</summary>
        public static double TrapeziumSizeA(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(TrapeziumSizeAField))
            {
                return double.Parse(measurement.CustomFields[TrapeziumSizeAField], NumberFormatInfo.InvariantInfo);
            }

            // Trapezium sizes also default to 1 m, so an unset trapezium has an area of 1 m².
            return 1.0;
        }

        public static void SetTrapeziumSizeA(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[TrapeziumSizeAField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region TrapeziumSizeB

        /// <summary> Сторона B, м.</summary>
        public static double TrapeziumSizeB(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(TrapeziumSizeBField))
            {
                return double.Parse(measurement.CustomFields[TrapeziumSizeBField], NumberFormatInfo.InvariantInfo);
            }

            return 1.0;
        }

        public static void SetTrapeziumSizeB(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[TrapeziumSizeBField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region ArcSizeA

        /// <summary> Сторона А (нижняя), сегмент, м.</summary>
        public static double ArcSizeA(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(ArcSizeAField))
            {
                return double.Parse(measurement.CustomFields[ArcSizeAField], NumberFormatInfo.InvariantInfo);
            }

            // Width of the arched profile, which is also the chord of its circular cap.
            return 1.0;
        }


        public static void SetArcSizeA(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[ArcSizeAField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region ArcSizeB

        /// <summary> Сторона B, прямоугольник, м.</summary>
        public static double ArcSizeB(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(ArcSizeBField))
            {
                return double.Parse(measurement.CustomFields[ArcSizeBField], NumberFormatInfo.InvariantInfo);
            }

            // Height of the rectangular lower part of the arched profile.
            return 1.0;
        }

        public static void SetArcSizeB(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[ArcSizeBField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region ArcSizeC

        /// <summary> Сторона C, высота, м.</summary>
        public static double ArcSizeC(this Measurement measurement)
        {
            if (measurement == null) throw new ArgumentNullException("measurement");

            if (measurement.CustomFields.HasField(ArcSizeCField))
            {
                return double.Parse(measurement.CustomFields[ArcSizeCField], NumberFormatInfo.InvariantInfo);
            }

            // The total height defaults to 2 m, above the 1 m default rectangle, so the default
            // profile has a 1 m cap.
            return 2.0;
        }

        public static void SetArcSizeC(this Measurement measurement, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            measurement.CustomFields[ArcSizeCField] = ((value < 0) ? 0 : value).ToString(NumberFormatInfo.InvariantInfo);
        }

        #endregion

        #region CalculateArcCrossSectionArea

        /// <summary>
        /// Area of a profile made of an arcA-wide, arcB-tall rectangle topped by a circular cap.
        /// The cap's chord is arcA and its height is arcC − arcB, where arcC is the total height.
        /// </summary>
        private static double CalculateArcCrossSectionArea(this Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            double arcA = measurement.ArcSizeA();
            double arcB = measurement.ArcSizeB();
            double arcC = measurement.ArcSizeC();
            // Clamping B to C keeps the cap height C − B from going negative.
            arcB = Math.Min(arcB, arcC);

            // A cap lower than 1e-7 m is treated as flat, leaving only the rectangle.
            if (Math.Abs(arcC - arcB) < 0.0000001)
            {
                return arcA * arcB;
            }
            // A cap lower than half the width is a minor segment. Its radius is r = (h² + (A/2)²)
            // / (2h) and its half-angle is θ = asin(A/2 / r). Its area is the sector r²θ minus the
            // triangle ½r²·sin 2θ. For A = 2, B = 1, C = 1.5: h = 0.5, r = 1.25 and θ ≈ 0.927, so
            // the segment ≈ 1.449 − 0.75 = 0.699 and the total ≈ 2.699 m².
            if (arcC - arcB < arcA / 2)
            {
                double chordEndToApex = Math.Sqrt((arcC - arcB) * (arcC - arcB) + (arcA / 2) * (arcA / 2));
                double circleRadius = chordEndToApex * chordEndToApex / (2 * (arcC - arcB));
                double halfAngle = Math.Asin(arcA / 2 / circleRadius);

                double rectArea = arcA * arcB;
                double circleArea = Math.PI * circleRadius * circleRadius * (halfAngle / Math.PI);
                double triangleArea = 0.5 * circleRadius * circleRadius * Math.Sin(2 * halfAngle);
                return rectArea + circleArea - triangleArea;
            }
            // A taller cap is a major segment, so the sector spans 2π − 2θ and the triangle is
            // added. The defaults A = 1, B = 1, C = 2 give h = 1, r = 0.625 and θ ≈ 0.927, so the
            // cap ≈ 0.865 + 0.1875 ≈ 1.052 and the total ≈ 2.052 m².
            if (arcC - arcB > arcA / 2)
            {
                double chordEndToApex = Math.Sqrt((arcC - arcB) * (arcC - arcB) + (arcA / 2) * (arcA / 2));
                double circleRadius = chordEndToApex * chordEndToApex / (2 * (arcC - arcB));
                double halfAngle = Math.Asin(arcA / 2 / circleRadius);

                double rectArea = arcA * arcB;
                double circleArea = Math.PI * circleRadius * circleRadius * (1 - (halfAngle / Math.PI));
                double triangleArea = 0.5 * circleRadius * circleRadius * Math.Sin(2 * halfAngle);
                return rectArea + circleArea + triangleArea;
            }
            // A cap height of exactly A/2 is a semicircle of radius A/2. For example, A = 2, B =
            // 1, C = 2 gives 2 + π/2 ≈ 3.571 m².
            return arcA * arcB + (Math.PI * (arcA / 2) * (arcA / 2) / 2);
        }

        #endregion

        #region CalculateCrossArea

        /// <summary> Вычисляет площадь сечения. </summary>
        public static double CalculateCrossArea(this Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            // Each shape reads only its own size fields, so values stored for other shapes have no
            // effect.
            switch (measurement.CrossSectionType())
            {
                case StationCrossSectionTypes.UserDefined:
                    return measurement.CrossSectionArea();
                case StationCrossSectionTypes.Circle:
                    // Circle area is π·d²/4, so d = 2 m gives ≈ 3.142 m².
                    double d = measurement.CircleDiameter();
                    return Math.PI * d * d / 4;
                case StationCrossSectionTypes.Rectangle:
                    double rectangleA = measurement.RectangleSizeA();
                    double rectangleB = measurement.RectangleSizeB();
                    return rectangleA * rectangleB;
                case StationCrossSectionTypes.Trapezium:
                    double trapeziumA = measurement.TrapeziumSizeA();
                    double trapeziumB = measurement.TrapeziumSizeB();
                    // The trapezium's area is the plain product of its two stored sizes.
                    return trapeziumA * trapeziumB;
                case StationCrossSectionTypes.Arc:
                    return CalculateArcCrossSectionArea(measurement);
            }
            return 0;
        }

        #endregion

        #region CalculateQ

        /// <summary> Вычисляет расход, м3/с. </summary>
        public static double CalculateQ(this Measurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            double velocity = measurement.AirVelocity();
            // The area is recomputed from the geometry on each call. Only UserDefined sections
            // read the stored area.
            double area = measurement.CalculateCrossArea();

            // Flow equals velocity times area. For example, 2 m/s through a 2 m circle gives ≈
            // 6.28 m³/s. The stored Q field is neither read nor updated.
            return velocity * area;
        }

        #endregion
    }
}
