using System;
using System.Globalization;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Составной тип измерения: средняя скорость вентиляционной струи в выработке, тип и размеры поперечного сечения выработки
    /// </summary>
    public static class StationProperties
    {
        /// <summary>
        /// Поле, определяющее будет ли использоваться при расчётах пользовательский расход воздуха
        /// </summary>
        public const string QIsUserDefinedField = "Airflow.StationAirDischargeIsUserDefined";
        /// <summary>
        /// Поле, содержащее пользовательский расход воздуха в м3/с
        /// </summary>
        public const string UserDefinedQField = "Airflow.StationAirDischarge";
        /// <summary>
        /// Средняя скорость вентиляционной струи в выработке
        /// </summary>
        public const string AirVelocityField = "Airflow.StationAirVelocity";
        /// <summary>
        /// Тип поперечного сечения выработки
        /// </summary>
        public const string CrossSectionTypeField = "Airflow.StationCrossSectionType";
        /// <summary>
        /// Пользовательское значение площади поперечного сечения выработки
        /// </summary>
        public const string UserDefinedCrossAreaField = "Airflow.StationUserDefinedCrossSectionArea";
        /// <summary>
        /// Диаметр выработки в виде круга
        /// </summary>
        public const string CircleDiameterField = "Airflow.StationCircleDiameter";
        /// <summary>
        /// Сторона А прямоугольника
        /// </summary>
        public const string RectangleSizeAField = "Airflow.StationRectangleSizeA";
        /// <summary>
        /// Сторона Б прямоугольника
        /// </summary>
        public const string RectangleSizeBField = "Airflow.StationRectangleSizeB";
        /// <summary>
        /// Сторона А трапеции
        /// </summary>
        public const string TrapeziumSizeAField = "Airflow.StationTrapeziumSizeA";
        /// <summary>
        /// Сторона Б трапеции
        /// </summary>
        public const string TrapeziumSizeBField = "Airflow.StationTrapeziumSizeB";
        /// <summary>
        /// Сторона А в виде арки
        /// </summary>
        public const string ArcSizeAField = "Airflow.StationArcSizeA";
        /// <summary>
        /// Сторона Б в виде арки
        /// </summary>
        public const string ArcSizeBField = "Airflow.StationArcSizeB";
        /// <summary>
        /// Сторона C в виде арки
        /// </summary>
        public const string ArcSizeCField = "Airflow.StationArcSizeC";

        /// <summary>
        /// Возвращает значение, определяющее будет ли использоваться при расчётах пользовательский расход воздуха
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool StationQIsUserDefined(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // A missing flag counts as true, so a station with no stored flag is treated as
            // user-defined. A stored value that is not "True" or "False" (case-insensitive) makes
            // bool.Parse throw FormatException.
            return !ribItem.CustomFields.HasField(QIsUserDefinedField) || bool.Parse(ribItem.CustomFields[QIsUserDefinedField]);
        }

        /// <summary>
        /// Устанавливает значение, определяющее будет ли использоваться при расчётах пользовательский расход воздуха
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <param name="value">Значение</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void SetStationQIsUserDefined(this BRASAREX.WelmeRen.Common.IRibItem ribItem, bool value)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // bool.ToString writes "True" or "False", which bool.Parse accepts on read.
            ribItem.CustomFields[QIsUserDefinedField] = value.ToString();
        }

        /// <summary>
        /// Возвращает пользовательское значение расхода воздуха в м3/с
        /// </summary>
        /// <param name="ribItem">Участок</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static double? StationUserDefinedQ(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(UserDefinedQField))
            {
                var q = ribItem.CustomFields[UserDefinedQField];
                // A field that is present but null counts as "no value" rather than a parse error.
                // This matches SetStationUserDefinedQ, which stores null to clear it.
                return q == null ? (double?)null : double.Parse(q, CultureInfo.InvariantCulture);
            }

            return null;
        }

        /// <summary>
        /// Устанавливает пользовательское значение расхода воздуха
        /// </summary>
        /// <param name="ribItem">Участок</param>
        /// <param name="q">Расход</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void SetStationUserDefinedQ(this BRASAREX.WelmeRen.Common.IRibItem ribItem, double? q)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // Invariant culture is used for writing, so the value reads back with the invariant
            // parse above whatever the UI culture is. For example, 12.5 is stored as "12.5", not
            // "12,5".
            ribItem.CustomFields[UserDefinedQField] = q?.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Возвращает среднюю скорость вентиляционной струи в выработке
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double AirVelocity(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(AirVelocityField))
            {
                return double.Parse(ribItem.CustomFields[AirVelocityField], CultureInfo.InvariantCulture);
            }

            // Missing velocity defaults to 0, so an airflow computed from velocity times area is
            // then 0.
            return 0;
        }

        /// <summary>
        /// Возвращает тип поперечного сечения выработки
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static StationCrossSectionTypes CrossSectionType(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(CrossSectionTypeField))
            {
                // The stored codes map 0–4 to the section types. Any other integer falls through
                // to UserDefined, while a non-integer string makes int.Parse throw.
                switch (int.Parse(ribItem.CustomFields[CrossSectionTypeField], CultureInfo.InvariantCulture))
                {
                    case 0:
                        return StationCrossSectionTypes.UserDefined;

                    case 1:
                        return StationCrossSectionTypes.Circle;

                    case 2:
                        return StationCrossSectionTypes.Rectangle;

                    case 3:
                        return StationCrossSectionTypes.Trapezium;

                    case 4:
                        return StationCrossSectionTypes.Arc;
                }
            }

            return StationCrossSectionTypes.UserDefined;
        }

        /// <summary>
        /// Возвращает пользовательское значение площади поперечного сечения выработки
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double UserDefinedCrossSectionArea(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(UserDefinedCrossAreaField))
            {
                return double.Parse(ribItem.CustomFields[UserDefinedCrossAreaField], CultureInfo.InvariantCulture);
            }

            // With no custom area and no rib, the area is 0, so a velocity-based measurement gets
            // a zero area.
            if (ribItem.Rib == null)
            {
                return 0;
            }

            // When no area has been entered, the rib's own cross-section area is used as the
            // default.
            return ribItem.Rib.CrossSectionArea();
        }

        /// <summary>
        /// Возвращает диаметр выработки в виде круга
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double CircleDiameter(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(CircleDiameterField))
            {
                return double.Parse(ribItem.CustomFields[CircleDiameterField], CultureInfo.InvariantCulture);
            }

            // Missing sizes default to 1, so an unset circle or rectangle still gives a nonzero
            // area.
            return 1;
        }

        /// <summary>
        /// Возвращает сторону А прямоугольника
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double RectangleSizeA(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(RectangleSizeAField))
            {
                return double.Parse(ribItem.CustomFields[RectangleSizeAField], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Возвращает сторону Б прямоугольника
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double RectangleSizeB(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(RectangleSizeBField))
            {
                return double.Parse(ribItem.CustomFields[RectangleSizeBField], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Возвращает сторону А трапеции
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double TrapeziumSizeA(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(TrapeziumSizeAField))
            {
                return double.Parse(ribItem.CustomFields[TrapeziumSizeAField], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Возвращает сторону Б трапеции
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double TrapeziumSizeB(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(TrapeziumSizeBField))
            {
                return double.Parse(ribItem.CustomFields[TrapeziumSizeBField], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Возвращает сторону А в виде арки
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double ArcSizeA(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(ArcSizeAField))
            {
                return double.Parse(ribItem.CustomFields[ArcSizeAField], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Возвращает сторону Б в виде арки
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double ArcSizeB(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(ArcSizeBField))
            {
                return double.Parse(ribItem.CustomFields[ArcSizeBField], CultureInfo.InvariantCulture);
            }

            return 1;
        }

        /// <summary>
        /// Возвращает сторону С в виде арки
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private static double ArcSizeC(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            if (ribItem.CustomFields.HasField(ArcSizeCField))
            {
                return double.Parse(ribItem.CustomFields[ArcSizeCField], CultureInfo.InvariantCulture);
            }

            // Arc side C defaults to 2, unlike the other sizes, which default to 1.
            return 2;
        }

        /// <summary>
        /// Возвращает истину, если расход считается точно (в соответствии с методикой Тома 3)
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool StationQIsPrecise(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // This flag defaults to false when it is missing or empty. StationIsUsedInCalculation
            // defaults the other way.
            var field = ribItem.CustomFields["Airflow.StationDischargeIsPrecise"];
            return !string.IsNullOrEmpty(field) && bool.Parse(field);
        }

        /// <summary>
        /// Устанавливает, считается ли расход точно (в соответствии с методикой Тома 3)
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <param name="qIsPrecise">Значение</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void SetStationQIsPrecise(this BRASAREX.WelmeRen.Common.IRibItem ribItem, bool qIsPrecise)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            ribItem.CustomFields["Airflow.StationDischargeIsPrecise"] = qIsPrecise.ToString();
        }

        /// <summary>
        ///  Возвращает значение, определяющее будет ли использоваться при расчётах данная станция
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static bool StationIsUsedInCalculation(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            var field = ribItem.CustomFields["Airflow.StationIsUsedInCalculation"];
            // An empty or missing value means the station takes part in calculations. Only an
            // explicit "False" excludes it.
            return string.IsNullOrEmpty(field) || bool.Parse(field);
        }

        /// <summary>
        /// Устанавливает значение, определяющее будет ли использоваться при расчётах данная станция
        /// </summary>
        /// <param name="ribItem">Станция воздухораспределения</param>
        /// <param name="isUsed">Значение</param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void SetStationIsUsedInCalculation(this BRASAREX.WelmeRen.Common.IRibItem ribItem, bool isUsed)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            ribItem.CustomFields["Airflow.StationIsUsedInCalculation"] = isUsed.ToString();
        }

        /// <summary>
        /// Возращает расход в рассчитанном измерении для станции как в объекте Measurement
        /// </summary>
        /// <param name="ribItem">Станция</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static double? CalculateStationQ(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // Legacy fields are converted into measurements first, so the lookup below also sees a
            // value that so far existed only in custom fields.
            ribItem.ReadLegacyMeasurements();

            // Only the most recent airflow measurement is used. Null means the station has no such
            // measurement.
            return BRASAREX.WelmeRen.Common.IoC.Measurements.LastMeasurement(ribItem.Id, BRASAREX.WelmeRen.Common.AirQQuantity.IdValue)?.MeasuredValue();
        }
        
        /// <summary>
        /// Возращает площадь сечения в рассчитанном измерении для станции как в объекте Measurement
        /// </summary>
        /// <param name="ribItem">Станция</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static double? CalculateCrossSectionArea(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            ribItem.ReadLegacyMeasurements();

            // Area is computed from the latest airflow measurement, not from the legacy
            // cross-section fields. Those fields are only read while converting.
            var lastMeasurement = BRASAREX.WelmeRen.Common.IoC.Measurements.LastMeasurement(ribItem.Id, BRASAREX.WelmeRen.Common.AirQQuantity.IdValue);
            return lastMeasurement == null ? (double?)null : MeasurementProps.CalculateCrossArea(lastMeasurement);
        }
        
        /// <summary>
        /// Возращает скорость ВСВ в рассчитанном измерении для станции как в объекте Measurement
        /// </summary>
        /// <param name="ribItem">Станция</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static double? CalculateAirVelocity(this BRASAREX.WelmeRen.Common.IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            ribItem.ReadLegacyMeasurements();

            // Velocity also comes from the latest airflow measurement, so all three Calculate*
            // methods read the same record.
            var lastMeasurement = BRASAREX.WelmeRen.Common.IoC.Measurements.LastMeasurement(ribItem.Id, BRASAREX.WelmeRen.Common.AirQQuantity.IdValue);
            return lastMeasurement == null ? (double?)null : MeasurementProps.AirVelocity(lastMeasurement);
        }

        /// <summary>
        /// Прочитать устаревшие измерения
        /// </summary>
        /// <param name="station"></param>
        private static void ReadLegacyMeasurements(this BRASAREX.WelmeRen.Common.IRibItem station)
        {
            // Both branches end with the station marked as user-defined and its stored Q cleared,
            // so a second call finds no Q and adds nothing. Without that, every Calculate* call
            // would add another measurement.
            if (StationQIsUserDefined(station))
            {
                var userDefinedQ = StationUserDefinedQ(station);
                if (userDefinedQ != null)
                {
                    // The user-entered airflow is moved into a measurement of the user-defined
                    // type, keyed by the station's Id.
                    var measurement = new BRASAREX.WelmeRen.Common.Measurement
                    {
                        ObjectId = station.Id,
                        TypeId = UserDefinedQMeasurementType.IdValue
                    };
                    measurement.SetQ(userDefinedQ.Value);

                    BRASAREX.WelmeRen.Common.IoC.Measurements.AddMeasurement(measurement);
                    // Clearing the stored Q after adding the measurement keeps it from being
                    // converted again on the next read.
                    station.SetStationUserDefinedQ(null);
                }
            }
            else
            {
                // The station is not user-defined, so its legacy velocity and all section sizes
                // are copied into one velocity-and-area measurement. Sizes for shapes other than
                // the selected type are stored as well.
                var measurement = new BRASAREX.WelmeRen.Common.Measurement
                {
                    ObjectId = station.Id,
                    TypeId = QByVAndSMeasurementType.IdValue
                };

                measurement.SetAirVelocity(station.AirVelocity());
                measurement.SetCrossSectionType(station.CrossSectionType());
                // The value stored here is the entered area, or the rib's area when none was
                // entered. That holds even when the section type is not UserDefined.
                measurement.SetCrossSectionArea(station.UserDefinedCrossSectionArea());
                measurement.SetCircleDiameter(station.CircleDiameter());
                measurement.SetRectangleSizeA(station.RectangleSizeA());
                measurement.SetRectangleSizeB(station.RectangleSizeB());
                measurement.SetTrapeziumSizeA(station.TrapeziumSizeA());
                measurement.SetTrapeziumSizeB(station.TrapeziumSizeB());
                measurement.SetArcSizeA(station.ArcSizeA());
                measurement.SetArcSizeB(station.ArcSizeB());
                measurement.SetArcSizeC(station.ArcSizeC());

                BRASAREX.WelmeRen.Common.IoC.Measurements.AddMeasurement(measurement);

                // Setting the flag to true sends later calls into the first branch. There the
                // stored Q is null, so no further velocity-and-area measurement is created from
                // the same legacy fields.
                station.SetStationQIsUserDefined(true);
                station.SetStationUserDefinedQ(null);
            }
        }
    }
}
