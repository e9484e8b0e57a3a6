using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using BRASAREX.WelmeRen.Common;

// ReSharper disable once CheckNamespace
namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Класс содержит статичекие методы для работы со свойствами полевых выработок из BRASAREX.AirflowProperties.dll.
    /// </summary>
    public static class RibProperties
    {
        //==============================================================
        //  Верхняя граница диапазона сопротивлений полевой выработки, выше этой границы значения обрезаются
        public const double MaxRibResistance = 1000000;

        // Ускорение свободного падения
        public const double G = 9.81;
        // Показатель адиабаты
        public const double AirGamma = 1.4;
        // Плотность воздуха
        public const double AirRho = 1.2;
        // Нижняя граница диапазона коэффициентов аэродинамического сопротивления рудника – по умолчанию
        public const double DefaultMinRAlpha = 0.001;
        // Верхняя граница диапазона коэффициентов аэродинамического сопротивления рудника – по умолчанию
        public const double DefaultMaxRAlpha = 10;

        // Расчетная температура нагревающей полевой выработки
        public const string FiredRibCalculatedTemperature = "FiredRibCalculatedTemperature";

        // Название свойства Задымление для ветви
        public const string HasSmokeField = "Airflow.HasSmoke";
        // Название свойства Ребро сети для фиктивного ребра графа сети, к которому привязана ветвь определенного рудника
        public const string NetRibField = "AirflowNet.Rib";
        // Название свойства Тип воздушной струи
        public const string AirflowTypeField = "Air.AirflowType";
        // Название свойства Трансформация воздушной струи
        public const string AirflowConverionField = "Air.AirflowConverion";
        // Название свойства Тип полевой выработки
        public const string RibTypeIdField = "Airflow.RibTypeId";
        // Название свойства Тип сечения полевой выработки
        public const string CrossSectionTypeIdField = "Airflow.CrossSectionTypeId";
        // Название свойства Периметр полевой выработки
        public const string UserDefinedPerimeterField = "Airflow.Perimeter";
        // Название свойства Метод вычисления каэродинамического сопротивления полевой выработки
        public const string RCalculationTypeField = "Airflow.AirResistanceCalculationType";
        // Название свойства Класс поверхностей полевой выработки
        public const string SurfaceTypeIdField = "Airflow.SurfaceTypeId";
        // Название свойства Коэффициент аэродинамического сопротивления полевой выработки
        public const string UserDefinedAlphaField = "Airflow.Alpha";
        // Название свойства Аэродинамическое сопротивление шахтной выработки
        public const string UserDefinedRField = "Airflow.UserDefinedResistance";
        // Название свойства Расход воздуха, принятый при замере
        public const string VentSurveyQField = "Airflow.DepressionSurveyDischarge";
        // Название свойства Разница давлений в полевой выработке задана вручную
        public const string DeltaPIsUserDefinedField = "Airflow.DepressionDeltaIsUserDefined";
        // Название свойства Предустановленная перепад давления
        public const string UserDefinedDeltaPField = "Airflow.UserDefinedDepressionDelta";
        // Название свойства Расход воздуха погрешности измерения
        public const string QDeviationField = "Airflow.DischargeVariance";
        // Название свойства Максимальная скорость воздуха в сечении выработки 
        public const string MaxAirVelocityField = "Airflow.MaxAirVelocity";
        // Название свойства Максимальная скорость воздуха задана вручную
        public const string MaxAirVelocityIsUserDefinedField = "Airflow.MaxAirVelocityIsUserDefined";
        // Название свойства Рибро обратной циркуляции в соседней сети
        public const string HasRecirculationField = "Airflow.HasRecirculation";
        // Название свойства Гарантированный расход воздуха в выработке
        public const string GuaranteedQField = "Airflow.GuaranteedQ";
        // Название свойства Сечение выработки
        public const string CrossAreaField = "Airflow.CrossSectionArea";
        // Название свойства признака задано ли сечение выработки вручную
        public const string CrossAreaIsUserDefinedField = "Airflow.CrossSectionAreaIsUserDefined";
        //  Название свойства начи запаса руды в выработке
        public const string HasContactOreBodyField = "HasContactOreBody";

        // Название свойства Расход воздуха для режима вентиляции
        public const string VentQsProperty = "Position.VentModeQs";

        // Название свойства Тип воздушной струи для режима вентиляции
        public const string VentAirflowTypeProperty = "Position.VentModeAirflowType";

        // Свойство области Рудники – режим Визуализация, при входе в которую нужно перерассчитать отображение
        public static readonly Guid HeatModelViewModeId = new Guid("627d0ce7-2eb4-459e-b136-4b38f722a9bb");

        // Свойство Концентрация метана, дес. дроби
        public const string MethaneConcentrationProperty = "Airflow.MethaneConcentration";

        // Свойство Концентрация окиси углерода, дес. дроби
        public const string CarbonMonoxideConcentrationProperty = "Airflow.CarbonMonoxideConcentration";

        // Свойство Концентрация водорода, дес. дроби
        public const string HydrogenConcentrationProperty = "Airflow.HydrogenConcentration";

        // Свойство фиктивной ветви разница давлений в выработке после взрыва
        public const string AirOverturningDeltaPProperty = "Airflow.AirOverturningDeltaP";

        // Код места действия Шах план.
        public static readonly int PlanPositionCodeValue = 1001;
        
        /// <summary>
        /// Признак того,задано ли сечение выработки вручную
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <returns>true, сечение задано вручную, false - иначе. True - по умолчанию</returns>
        public static bool CrossSectionAreaIsUserDefined(this IRib rib)
        {
            // Only the exact string "True", as written by bool.ToString, counts as true. Any other
            // non-empty string is false, and a missing value defaults to true.
            return PropertyValue(rib, CrossAreaIsUserDefinedField,
                str => str == "True", true);
        }

        /// <summary>
        /// Установить признак того, задано ли сечение выработки вручную
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <param name="value">Задано сечение выработки вручную или нет</param>
        public static void SetCrossSectionAreaIsUserDefined(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Both stores are written: CustomFields for persistence and the property bag, which
            // PropertyValue reads first. Writing only CustomFields would leave an older cached
            // value in effect.
            rib.CustomFields[CrossAreaIsUserDefinedField] = value.ToString();
            rib[CrossAreaIsUserDefinedField] = value;
        }

        /// <summary>
        /// Установить расчетную температуру нагревающей полевой выработки
        /// </summary>
        /// <param name="firedRibCalculatedTemperature">Расчетная температура</param>
        public static void SetAirflowStabilityCalculatedTemperature(this IRib rib,
            double firedRibCalculatedTemperature)
        {
            // Negative temperatures are rejected with an exception, whereas most setters here
            // ignore invalid input silently. This value is kept only in the property bag and is
            // not persisted to CustomFields.
            if (firedRibCalculatedTemperature < 0)
            {
                throw new InvalidOperationException();
            }

            rib[FiredRibCalculatedTemperature] = firedRibCalculatedTemperature;
        }

        /// <summary>
        /// Получить расчетную температуру нагревающей полевой выработки
        /// </summary>
        /// <returns>Расчетная температура</returns>
        public static double GetAirflowStabilityCalculatedTemperature(this IRib rib)
        {
            // Returns 0 when the value was never set or was stored as some other type.
            return (rib[FiredRibCalculatedTemperature] as double?) ?? 0;
        }

        /// <summary>
        /// Получить сечение выработки, м2
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <returns>Сечение выработки</returns>
        public static double CrossSectionArea(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // The type's area is used only when a type is set and the area is not marked as
            // user-defined. Because that flag defaults to true, a stored or default area is
            // returned unless the flag was explicitly set to false.
            var type = rib.RibType();
            //  Если сечение выработки задано вручную то его возвращаем
            //  Иначе возвращаем значение сечения определенного типа выработки или значение по умолчанию
            //  Если тип выработки не задан
            if (type != null && !rib.CrossSectionAreaIsUserDefined())
            {
                return type.CrossSectionArea;
            }

            return PropertyValue(rib, CrossAreaField,
                str => double.Parse(str, CultureInfo.InvariantCulture), AirOptions.Default.DefaultCrossSectionArea);
        }

        /// <summary>
        /// Установить сечение выработки
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <param name="value">Значение сечения выработки</param>
        public static void SetCrossSectionArea(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            //  Сечение выработки не может быть отрицательным
            if (value < 0)
            {
                // A negative area is ignored silently and the previous value stays. Zero is
                // accepted, and AirVelocity then returns 0.
                return;
            }

            rib.CustomFields[CrossAreaField] = value.ToString(CultureInfo.InvariantCulture);
            rib[CrossAreaField] = value;
        }

        /// <summary>
        /// Есть ли в выработке запас руды
        /// </summary>
        /// <param name="rib"></param>
        /// <returns></returns>
        public static bool HasContactOreBody(this IRib rib)
        {
            // If the stored flag is true, or missing (the default is true), the method returns
            // true. Otherwise it is derived: length × area × MaintenancePI > 0. With no rib type,
            // MaintenancePI is null, the product is null, and the comparison is false.
            if (!rib.PropertyValue(HasContactOreBodyField, bool.Parse, true))
            {
                var q = rib.RealLength() * rib.CrossSectionArea();
                var maintenancePi = rib.RibType()?.MaintenancePI;
                return (q * maintenancePi) > 0.0;
            }

            return true;
        }

        /// <summary>
        /// Установить значение наличия на контактах запаса руды
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <param name="value">Значение сечения выработки</param>
        public static void SetHasContactOreBody(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[HasContactOreBodyField] = value.ToString();
            rib[HasContactOreBodyField] = value;
        }


        /// <summary>
        /// Получить скорость воздуха в полевой выработке
        /// </summary>
        /// <param name="rib">Объект полевой выработки</param>
        /// <returns>Скорость воздуха</returns>
        public static double AirVelocity(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double velocity = 0;
            double cross = CrossSectionArea(rib);
            // An area of 0.0001 m² or less gives a velocity of 0 rather than a division by near
            // zero. Q's sign is kept, so the velocity can be negative.
            if (cross > 0.0001)
            {
                velocity = rib.Q / cross;
            }

            return velocity;
        }

        /// <summary>
        /// Получить ребро графа воздушной сети, к которой привязана ветвь определенного рудника
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <returns>Ребро графа сети</returns>
        public static AiredRib AiredRib(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return rib[NetRibField] as AiredRib;
        }

        /// <summary>
        /// Установить привязку к ветви графа воздушной сети
        /// </summary>
        /// <param name="rib">Объект полевая выработка</param>
        /// <param name="airRib">Фиктивное ребро графа сети</param>
        public static void SetAirRib(this IRib rib, AiredRib airRib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib[NetRibField] = airRib;
        }

        /// <summary>
        /// Получить тип полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Тип выработки</returns>
        public static RibType RibType(this IRib rib)
        {
            var id = rib.RibTypeId();
            if (id == null)
            {
                return null;
            }

            // An unknown id can give null from the service, which callers handle as "no type".
            return RibTypeService.Default.FindRibType(id.Value);
        }

        /// <summary>
        /// Получить идентификатор типа полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Идентификатор типа выработки</returns>
        public static Guid? RibTypeId(this IRib rib)
        {
            return rib.PropertyValue(RibTypeIdField, str => new Guid(str), (Guid?)null);
        }

        /// <summary>
        /// Установить идентификатор типа выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="ribTypeId">Идентификатор типа выраьотки</param>
        public static void SetRibTypeId(this IRib rib, Guid? ribTypeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // A null id is stored as null in CustomFields, which PropertyValue reads as the
            // default (null).
            rib.CustomFields[RibTypeIdField] = ribTypeId == null ? null : ribTypeId.Value.ToString();
            rib[RibTypeIdField] = ribTypeId;
        }

        /// <summary>
        /// Получить тип сечения полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Тип сечения выработки</returns>
        public static CrossSectionType CrossSectionType(this IRib rib)
        {
            var id = rib.CrossSectionTypeId();
            if (id == null)
            {
                return null;
            }

            return RibTypeService.Default.FindCrossSectionType(id.Value);
        }

        /// <summary>
        /// Получить идентификатор типа сеченя полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Идентификатор типа сечения</returns>
        public static Guid? CrossSectionTypeId(this IRib rib)
        {
            return rib.PropertyValue(CrossSectionTypeIdField, str => new Guid(str), (Guid?)null);
        }

        /// <summary>
        /// Установить идентификатор типа сечения выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="crossSectionTypeId">Идентификатор типа сечения</param>
        public static void SetCrossSectionTypeId(this IRib rib, Guid? crossSectionTypeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[CrossSectionTypeIdField] = crossSectionTypeId == null ? null : crossSectionTypeId.Value.ToString();
            rib[CrossSectionTypeIdField] = crossSectionTypeId;
        }

        /// <summary>
        /// Получить периметр полевой выработки, м
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Периметр выработки</returns>
        public static double UserDefinedPerimeter(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // The lower bound is √area × MinPerimeterToAreaRatio, rounded to 0.1 m. For example,
            // with area 9 m² and a ratio of 4, it is 12.0 m. A user value below this bound is
            // raised to it.
            var minPerimeter = Math.Round(Math.Sqrt(rib.CrossSectionArea()) * BRASAREX.AirflowProperties.CrossSectionType.MinPerimeterToAreaRatio, 1,
                MidpointRounding.AwayFromZero);
            // This reads CustomFields directly with no cache, so the setter below writes only
            // CustomFields.
            if (rib.CustomFields[UserDefinedPerimeterField] != null)
            {
                var userPerimeter = double.Parse(rib.CustomFields[UserDefinedPerimeterField], CultureInfo.InvariantCulture);
                return userPerimeter > minPerimeter ? userPerimeter : minPerimeter;
            }

            return minPerimeter;
        }

        /// <summary>
        /// Установить периметр выработки, м
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="perimeter">Периметр выработки</param>
        public static void SetUserDefinedPerimeter(this IRib rib, double perimeter)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[UserDefinedPerimeterField] = perimeter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Получить тип вычисления сопротивления полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Тип расчета коэффициента аэродинамического сопротивления выработки</returns>
        public static AirRCalculationTypes RType(this IRib rib)
        {
            // Stored as the integer enum value; missing means ByDesign.
            return rib.PropertyValue(RCalculationTypeField,
                str => (AirRCalculationTypes)int.Parse(str, CultureInfo.InvariantCulture), AirRCalculationTypes.ByDesign);
        }

        /// <summary>
        /// Установить тип вычисления сопротивления полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="type">Тип расчета коэффициента аэродинамического сопротивления выработки</param>
        public static void SetRType(this IRib rib, AirRCalculationTypes type)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[RCalculationTypeField] = ((int)type).ToString(CultureInfo.InvariantCulture);
            rib[RCalculationTypeField] = type;
        }

        /// <summary>
        /// Получить идентификатор типа поверхности выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Идентификатор типа поверхности выработки</returns>
        public static Guid? SurfaceTypeId(this IRib rib)
        {
            return rib.PropertyValue(SurfaceTypeIdField, str => new Guid(str), (Guid?)null);
        }

        /// <summary>
        /// Установить идентификатор типа поверхности выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="surfaceTypeId">>Идентификатор типа поверхности выработки</param>
        public static void SetSurfaceTypeId(this IRib rib, Guid? surfaceTypeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[SurfaceTypeIdField] = surfaceTypeId == null ? null : surfaceTypeId.Value.ToString();
            rib[SurfaceTypeIdField] = surfaceTypeId;
        }

        /// <summary>
        /// Получить пользовательский коэффициент аэродинамического сопротивления выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Пользовательский коэффициент аэродинамического сопротивления выработки</returns>
        public static double UserDefinedAlpha(this IRib rib)
        {
            return rib.PropertyValue(UserDefinedAlphaField, str => double.Parse(str, CultureInfo.InvariantCulture),
                AirOptions.Default.DefaultAlpha);
        }

        /// <summary>
        /// Установить коэффициента аэродинамического сопротивления выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="alpha">Пользовательский коэффициент аэродинамического сопротивления выработки</param>
        public static void SetUserDefinedAlpha(this IRib rib, double alpha)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Negative alpha is ignored silently; zero is accepted.
            if (alpha < 0)
            {
                return;
            }

            rib.CustomFields[UserDefinedAlphaField] = alpha.ToString(CultureInfo.InvariantCulture);
            rib[UserDefinedAlphaField] = alpha;
        }

        /// <summary>
        /// Получить пользовательское аэродинамическое сопротивление полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Пользовательское сопротивление выработки</returns>
        public static double UserDefinedR(this IRib rib)
        {
            return rib.PropertyValue(UserDefinedRField, str => double.Parse(str, CultureInfo.InvariantCulture),
                0.0);
        }

        /// <summary>
        /// Установить пользовательское аэродинамическое сопротивление полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="resistance">Пользовательское сопротивление выработки</param>
        public static void SetUserDefinedR(this IRib rib, double resistance)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Negative resistance is ignored silently.
            if (resistance < 0)
            {
                return;
            }

            rib.CustomFields[UserDefinedRField] = resistance.ToString(CultureInfo.InvariantCulture);
            rib[UserDefinedRField] = resistance;
        }

        /// <summary>
        /// Получить расход воздуха, принятый в ходе шахтной депрессионной съёмки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Расход воздуха, принятый во время замера</returns>
        public static double VentSurveyQ(this IRib rib)
        {
            return rib.PropertyValue(VentSurveyQField, str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить расход воздуха, принятый в ходе шахтной депрессионной съёмки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="q">Расход воздуха, принятый во время замера</param>
        public static void SetVentSurveyQ(this IRib rib, double q)
        {
            // There is no null check here; a null rib fails when CustomFields is accessed.
            rib.CustomFields[VentSurveyQField] = q.ToString(CultureInfo.InvariantCulture);
            rib[VentSurveyQField] = q;
        }

        /// <summary>
        /// Получить признак того что перепад давления в полевой выработки задан вручную
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Перепад давления задан вручную</returns>
        public static bool DeltaPIsUserDefined(this IRib rib)
        {
            return rib.PropertyValue(DeltaPIsUserDefinedField, bool.Parse, false);
        }

        /// <summary>
        /// Установить признак того что перепад давления в полевой выработки задан вручную
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Перепад давления задан вручную</param>
        public static void SetDeltaPIsUserDefined(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[DeltaPIsUserDefinedField] = value.ToString();
            rib[DeltaPIsUserDefinedField] = value;
        }

        /// <summary>
        /// Получить перепад давления в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Перепад давления</returns>
        public static double UserDefinedDeltaP(this IRib rib)
        {
            return rib.PropertyValue(UserDefinedDeltaPField, str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить перепад давления в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Перепад давления</param>
        public static void SetUserDefinedDeltaP(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[UserDefinedDeltaPField] = value.ToString(CultureInfo.InvariantCulture);
            rib[UserDefinedDeltaPField] = value;
        }

        /// <summary>
        /// Получить погрешность расхода воздуха в выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Погрешность расчета расхода</returns>
        public static double QDeviation(this IRib rib)
        {
            return rib.PropertyValue(QDeviationField, str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить погрешность расхода воздуха в выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Погрешность расчета расхода</param>
        public static void SetQDeviation(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Negative deviation is ignored silently.
            if (value < 0)
            {
                return;
            }

            rib.CustomFields[QDeviationField] = value.ToString(CultureInfo.InvariantCulture);
            rib[QDeviationField] = value;
        }

        /// <summary>
        /// Вычислить значение коэффициента аэродинамического сопротивления выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Вычисленное пользовательское сопротивление выработки</returns>
        public static double CalculateAlpha(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var surfaceTypeId = rib.SurfaceTypeId();
            //  Если поверхность не задана, то возвращаем значение модели
            if (surfaceTypeId == null)
            {
                return rib.UserDefinedAlpha();
            }

            var type = RibTypeService.Default.FindSurfaceType(surfaceTypeId.Value);
            //  Если тип поверхности не определен в справочнике, то возвращаем значение модели
            if (type == null)
            {
                return rib.UserDefinedAlpha();
            }

            return type.Alpha;
        }

        /// <summary>
        /// Коэффициент аэродинамического сопротивления выходит за допустимый диапазон
        /// </summary>
        public static bool AlphaIsInvalid(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // The alpha is back-computed from the resistance in effect for the current calculation
            // type, so a user-defined or survey resistance can be flagged even though a directory
            // alpha is set.
            var ribAlpha = CalculateRibAlpha(rib, CalculateR(rib));
            return ribAlpha < DefaultMinRAlpha || ribAlpha > DefaultMaxRAlpha;
        }

        /// <summary>
        /// Вычислить периметр полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Периметр полевой выработки</returns>
        public static double CalculatePerimeter(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var crossSectionTypeId = rib.CrossSectionTypeId();
            //  Если тип сечения не задан, то возвращаем значение модели
            if (crossSectionTypeId == null)
            {
                return rib.UserDefinedPerimeter();
            }

            var type = RibTypeService.Default.FindCrossSectionType(crossSectionTypeId.Value);
            //  Если тип сечения не определен в справочнике, то возвращаем значение модели
            if (type == null)
            {
                return rib.UserDefinedPerimeter();
            }

            // The perimeter scales with √area by the type's ratio. For example, a ratio of 4.16
            // with area 16 m² gives 16.64 m. Unlike UserDefinedPerimeter, no lower bound applies
            // here.
            return type.PerimeterToAreaRatio * Math.Sqrt(rib.CrossSectionArea());
        }

        /// <summary>
        /// Вычислить площадь боковой поверхности полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Площать полевой выработки</returns>
        public static double CalculateSurfaceArea(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return rib.CalculatePerimeter() * rib.RealLength();
        }

        /// <summary>
        /// Рассчитать перепад давления в ходе шахтной депрессионной съёмки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Перепад давления в выработке</returns>
        public static double CalculateVentSurveyAirPDelta(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            //  Если перепад давления задан вручную, то возвращаем ручное значение
            if (rib.DeltaPIsUserDefined())
            {
                return rib.UserDefinedDeltaP();
            }

            //  Иначе рассчитываем его как разницу давления в начале и в конце выработки
            return rib.FromNode.AirP() - rib.ToNode.AirP();
        }

        /// <summary>
        /// Рассчитать сопротивление при определении аэродинамического сопротивления по конструкции
        /// </summary>
        ///  <param name="rib">Полевая выработка</param>
        /// <returns>Сопротивление выработки</returns>
        public static double CalculateRDefinedByDesign(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // R = k·α·L·P / S³. The constant k and the cubed area must match CalculateRibAlpha,
            // which inverts this formula. A zero area gives infinity.
            return 0.10197162129779283 * rib.CalculateAlpha() * rib.RealLength() *
                   rib.CalculatePerimeter() / Math.Pow(rib.CrossSectionArea(), 3);
        }

        /// <summary>
        /// Рассчитать коэффициент аэродинамического сопротивления полевой выработки по сопротивлению
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="targetRibResistance">Сопротивление выработки</param>
        /// <returns>Коэффициента аэродинамического сопротивления выработки</returns>
        public static double CalculateRibAlpha(this IRib rib, double targetRibResistance)
        {
            double length = rib.RealLength();
            // Zero length or perimeter returns 0, to avoid dividing by zero in the inverse
            // formula.
            if (length < double.Epsilon)
            {
                return 0;
            }

            double perimeter = rib.CalculatePerimeter();
            if (perimeter < double.Epsilon)
            {
                return 0;
            }


            // This is the exact inverse of CalculateRDefinedByDesign. For example, with R=0.01,
            // S=10, L=100 and P=12, α = 0.01·1000/(k·1200).
            return targetRibResistance * Math.Pow(rib.CrossSectionArea(), 3) /
                (0.10197162129779283 * length * perimeter);
        }

        /// <summary>
        /// Рассчитать сопротивление при определении аэродинамического сопротивления по замеру
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Сопротивление выработки</returns>
        public static double CalculateRDefinedBySurvey(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Фиксированное большое значение, если |q|=0 то мы делим на ноль и GAMMA сходится в плюс бесконечность,
            // тогда сеть при расчетах будет врать и находить тупики там, где их нет
            if (Math.Abs(rib.VentSurveyQ()) > DefaultMinRAlpha)
            {
                // R = |ΔP| / Q². The absolute value keeps R non-negative even when the pressure
                // drop and the flow have opposite signs, the case HasWrongMeasuredAirPDelta
                // reports.
                return Math.Abs(rib.CalculateVentSurveyAirPDelta()) / Math.Pow(rib.VentSurveyQ(), 2);
            }

            // Фиксированное большое значение
            return MaxRibResistance;
        }

        /// <summary>
        /// Вычислить аэродинамическое сопротивление полевой выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Сопротивление полевой выработки</returns>
        public static double CalculateR(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            switch (rib.RType())
            {
                case AirRCalculationTypes.UserDefined:
                    return rib.UserDefinedR();
                case AirRCalculationTypes.BySurvey:
                    return rib.CalculateRDefinedBySurvey();
                case AirRCalculationTypes.ByDesign:
                    return rib.CalculateRDefinedByDesign();
                default:
                    // An unknown calculation type falls back to the large fixed resistance rather
                    // than throwing.
                    return MaxRibResistance;
            }
        }

        /// <summary>
        /// Рассчитать сопротивление перемычек в выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Сопротивление перемычки</returns>
        public static double CalculateBulkheadR(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }
            return rib.Items.Sum((i) => i.CalculateBulkheadR());
        }

        /// <summary>
        /// Рассчитать сопротивление нагревателей в выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Сопротивление нагревателя</returns>
        public static double CalculateHeaterR(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            return rib.Items.Sum((i) => i.CalculateHeaterR());
        }

        /// <summary>
        /// Вычислить полное аэродинамическое сопротивление полевой выработки с учетом перемычек и нагревателей
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Сопротивление полевой выработки</returns>
        public static double CalculateFullR(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double rMain = rib.CalculateR();
            rMain += rib.CalculateBulkheadR();
            rMain += rib.CalculateHeaterR();

            // The total is capped at this value. The cap is separate from MaxRibResistance, so
            // survey results that fall back to MaxRibResistance are clamped here as well.
            return rMain > 5098.581064889641 ? 5098.581064889641 : rMain;
        }

        /// <summary>
        /// Рассчитать энергопотребление полевой выработки, кВт
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Потребляемая мощность выработки</returns>
        public static double CalculatePowerInput(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double totalR = rib.CalculateFullR();
            double q = rib.Q;
            // P = g·R·|Q|·Q². |Q| keeps the power non-negative whichever way the flow runs.
            return G * totalR * Math.Abs(q) * q * q;
        }

        /// <summary>
        /// Рассчитать угол между поверхностью земли и линией выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        public static double CalculateTiltAngle(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var elevation1 = rib.FirstSegment.FromNode.Elevation;
            var elevation2 = rib.LastSegment.ToNode.Elevation;
            var realLength = rib.RealLength();
            // Lengths under 1e-5 give 0°. An elevation difference larger than the length makes
            // Asin return NaN.
            if (Math.Abs(realLength) >= 1e-5)
            {
                return Math.Asin(Math.Abs(elevation1 - elevation2) / realLength) * 180.0 / Math.PI;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Рассчитать энергопотребление на 1м полевой выработки, кВт
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Потребляемая мощность выработки, приходящаяся на единицу длины</returns>
        public static double CalculatePowerInputPerL(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // The length is converted to display units first, so the per-metre figure follows the
            // user's length unit. A null conversion gives 0.
            double? length = IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength(), true);
            return length == null ? 0 : rib.CalculatePowerInput() / length.Value;
        }

        /// <summary>
        /// Рассчитать затраты на вентиляцию полевой выработки в год
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Затраты на вентиляцию полевой выработки в год</returns>
        public static double CalculateVentCostPerYear(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // 8.76 = 365·24/1000, converting the power into thousands of kWh per year. The result
            // is therefore in thousands of the price currency if the power is in kW.
            return rib.CalculatePowerInput() * 8.76 * AirOptions.Default.KilowattHourPrice; // 365*24/1000 = 8.76
        }

        /// <summary>
        /// Рассчитать затраты на вентиляцию 1м полевой выработки в год
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Затраты на вентиляцию полевой выработки в год, приходящиеся на единицу длины</returns>
        public static double CalculateVentCostPerYearPerL(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double costPerYear = rib.CalculateVentCostPerYear();
            double? length = IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength(), true);

            return length == null ? 0 : costPerYear / length.Value;
        }

        /// <summary>
        /// Получить признак того, что максимальная скорость воздуха в сечении выработки задана вручную
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Максимальная скорость воздуха в сечении выработки задана вручную</returns>
        public static bool MaxAirVelocityIsUserDefined(this IRib rib)
        {
            // Parsed the same way as the area flag: only "True" is true, and a missing value
            // defaults to true.
            return rib.PropertyValue(MaxAirVelocityIsUserDefinedField, str => str == "True", true);
        }

        /// <summary>
        /// Установить признак того, что максимальная скорость воздуха в сечении выработки задана вручную
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Максимальная скорость воздуха в сечении выработки задана вручную</param>
        public static void SetMaxAirVelocityIsUserDefined(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[MaxAirVelocityIsUserDefinedField] = value.ToString();
            rib[MaxAirVelocityIsUserDefinedField] = value;
        }

        /// <summary>
        /// Получить максимальную скорость воздуха в сечении выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Максимальная скорость воздуха в сечении выработки</returns>
        public static double? MaxAirVelocity(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var type = rib.RibType();
            //  Если тип выработки не задан, либо задано значение вручную,
            //  то возвращаем заданное значение или значение по умолчанию (из настроек)
            //  Иначе возвращаем значение, определенное в реестре типов полевых выработок
            if (type != null && !rib.MaxAirVelocityIsUserDefined())
            {
                // The type value is used only when a type is set and the user flag was explicitly
                // set to false.
                return type.MaxAirVelocity;
            }

            var defaultValue = AirOptions.Default.DefaultMaxAirVelocity;
            // An empty stored string means "no user value" and gives the default from settings.
            return rib.PropertyValue(MaxAirVelocityField, str => !string.IsNullOrEmpty(str) ? 
                (double?)double.Parse(str, CultureInfo.InvariantCulture) : defaultValue, defaultValue);
        }

        /// <summary>
        /// Установить максимальную скорость воздуха в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="maxAirVelocity">Значение максимальной скорости воздуха</param>
        public static void SetMaxAirVelocity(this IRib rib, double? maxAirVelocity)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            //  Максимальная скорость воздуха не может быть отрицательной и равной нулю
            if (maxAirVelocity <= 0)
            {
                return;
            }

            rib.CustomFields[MaxAirVelocityField] = maxAirVelocity != null ? ((maxAirVelocity > 0) ? maxAirVelocity.Value.ToString(CultureInfo.InvariantCulture) : "0.1") : "";
            rib[MaxAirVelocityField] = maxAirVelocity;
        }

        /// <summary>
        /// Расход воздуха по фиктивной воздушной ветви тепло гидродинамической модели
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Расход воздуха в полевой выработке</returns>
        public static double TgdQ(this IRib rib)
        {
            // In heat-model view mode, flow comes from the current heat model at the current time.
            // A missing model, time or rib data gives 0, not the network Q.
            if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewModeId))
            {
                var model = HeatModelResults.CurrentHeatModel;
                if (model == null)
                {
                    return 0;
                }
                var time = HeatModelResults.CurrentTime;
                if (time == null)
                {
                    return 0;
                }
                if (!model.Data.ContainsKey(rib.Id))
                {
                    return 0;
                }
                var ribData = model.Data[rib.Id].ForTime(time.Value);
                if (ribData == null)
                {
                    return 0;
                }
                return ribData.Q;
            }
            else
            {
                return rib.Q;
            }
        }

        /// <summary>
        /// Скорость воздуха, рассчитанная по тепло гидродинамической модели
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Скорость первоздуха</returns>
        public static double TgdAirVelocity(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var cross = rib.CrossSectionArea();
            // Under 0.0001 m² returns 0. The result is always non-negative because of Math.Abs.
            if (cross < 0.0001)
            {
                return 0;
            }

            return Math.Abs(rib.TgdQ()) / cross;
        }

        /// <summary>
        /// Рассчитать перепад давления в полевой выработке, рассчитанный по ТГД расчету
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Перепад давления в полевой выработке, рассчитанный по ТГД</returns>
        public static double TgdAirPDelta(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Fan pressures are summed with sign: reversed items count negative.
            double ribFansPressureAveraged = rib.Items.Sum((t) => t.CalculateFanPressure(true)
                                             * (t.IsReversed ? -1 : 1));
            double q = rib.TgdQ();
            // R * Q^2 * Sgn(Q) = Pstart - Pend + Fans
            return q * q * rib.CalculateFullR() * (q >= 0 ? 1 : -1) - ribFansPressureAveraged;
        }

        /// <summary>
        /// Получить максимальную площадь в окне выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Площадь в окне выработки</returns>
        public static double CalculateVentWindowArea(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Only bulkheads that are not seals are counted. Seals are excluded from the window
            // area.
            List<IRibItem> bulkheads = rib.Items.Where(
                (i) => (i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty) &&
                             !(i.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty)))
                ).ToList();

            if (bulkheads.Count == 0)
            {
                return rib.CrossSectionArea();
            }

            // The narrowest window is used, capped at the full cross-section.
            return Math.Min(bulkheads.Min((w) => w.VentWindowArea()), rib.CrossSectionArea());
        }

        /// <summary>
        /// Признак обратной циркуляции в соседней сети для выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Обратная циркуляция в соседней сети для выработки</returns>
        public static bool HasRecirculation(this IRib rib)
        {
            return rib.PropertyValue(HasRecirculationField, bool.Parse, false);
        }

        /// <summary>
        /// Установить признак обратной циркуляции в соседней сети для выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Обратная циркуляция в соседней сети для выработки</param>
        public static void SetHasRecirculation(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[HasRecirculationField] = value.ToString();
            rib[HasRecirculationField] = value;
        }

        /// <summary>
        /// Рассчитал ли погрешность справочная таблица по результатам замера
        /// </summary>
        /// <param name="rib">Ветвь</param>
        /// <returns>Погрешность не валидна</returns>
        public static bool HasWrongMeasuredAirPDelta(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double q = rib.VentSurveyQ();
            // A flow under 0.1 or a pressure drop under 0.01 is treated as too small to judge and
            // is not flagged.
            if (Math.Abs(q) < 0.1)
            {
                return false;
            }

            double delta = rib.CalculateVentSurveyAirPDelta();
            if (Math.Abs(delta) < 0.01)
            {
                return false;
            }

            // The measurement is flagged when the flow and the pressure drop have opposite signs.
            if (q * delta > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Получить тип воздушной струи выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Тип воздушного потока в выработке</returns>
        public static AirflowTypes AirflowType(this IRib rib)
        {
            // Missing means Fresh. The integer is cast to the enum without a range check.
            return rib.PropertyValue(AirflowTypeField,
                str => (AirflowTypes)int.Parse(str, CultureInfo.InvariantCulture), AirflowTypes.Fresh);
        }

        /// <summary>
        /// Установить тип воздушной струи выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="airflowType">Тип воздушного потока в выработке</param>
        public static void SetAirflowType(this IRib rib, AirflowTypes airflowType)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[AirflowTypeField] = ((int)airflowType).ToString(CultureInfo.InvariantCulture);
            rib[AirflowTypeField] = airflowType;
        }

        /// <summary>
        /// Получить трансформацию воздушной струи выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Трансформация воздушного потока в выработке</returns>
        [Obsolete("Устаревшее поле")]
        public static AirflowConversions AirflowConversion(this IRib rib)
        {
            return rib.PropertyValue(AirflowConverionField,
                str => (AirflowConversions)int.Parse(str, CultureInfo.InvariantCulture), AirflowConversions.None);
        }

        /// <summary>
        /// Установить трансформацию воздушной струи выработки
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="conversion">Трансформация воздушного потока в выработке</param>
        [Obsolete("Устаревшее поле")]
        public static void SetAirflowConversion(this IRib rib, AirflowConversions conversion)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[AirflowConverionField] = ((int)conversion).ToString(CultureInfo.InvariantCulture);
            rib[AirflowConverionField] = conversion;
        }

        /// <summary>
        /// Получить гарантированный расход воздуха в выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Гарантированный расход воздуха в выработке</returns>
        public static double GuaranteedQ(this IRib rib)
        {
            return rib.PropertyValue(GuaranteedQField, str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить гарантированный расход воздуха в выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="guaranteedQ">Гарантированный расход воздуха</param>
        public static void SetGuaranteedQ(this IRib rib, double guaranteedQ)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            rib.CustomFields[GuaranteedQField] = guaranteedQ.ToString(CultureInfo.InvariantCulture);
            rib[GuaranteedQField] = guaranteedQ;
        }

        /// <summary>
        /// Установить значение концентрации газа
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="propertyName">Имя свойства</param>
        /// <param name="value">Концентрация газа</param>
        private static void SetGasConcentration(this IRib rib, string propertyName, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }
            // Values outside 0..100 are ignored silently. The stored values are not rescaled here.
            if (value.CompareTo(0) < 0 || value.CompareTo(100) > 0)
            {
                return;
            }

            rib.CustomFields[propertyName] = value.ToString(CultureInfo.InvariantCulture);
            rib[propertyName] = value;
        }

        /// <summary>
        /// Получить концентрацию метана в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Концентрация метана в полевой выработке</returns>
        public static double MethaneConcentration(this IRib rib)
        {
            return rib.PropertyValue(MethaneConcentrationProperty,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить концентрацию метана в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Концентрация метана в полевой выработке</param>
        public static void SetMethaneConcentration(this IRib rib, double value)
        {
            rib.SetGasConcentration(MethaneConcentrationProperty, value);
        }


        /// <summary>
        /// Получить концентрацию окиси углерода в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Концентрация окиси углерода в полевой выработке</returns>
        public static double CarbonMonoxideConcentration(this IRib rib)
        {
            return rib.PropertyValue(CarbonMonoxideConcentrationProperty,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить концентрацию окиси углерода в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Концентрация окиси углерода в полевой выработке</param>
        public static void SetCarbonMonoxideConcentration(this IRib rib, double value)
        {
            rib.SetGasConcentration(CarbonMonoxideConcentrationProperty, value);
        }


        /// <summary>
        /// Получить концентрацию водорода в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Концентрация водорода в полевой выработке</returns>
        public static double HydrogenConcentration(this IRib rib)
        {
            return rib.PropertyValue(HydrogenConcentrationProperty,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить концентрацию водорода в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="value">Концентрация водорода в полевой выработке</param>
        public static void SetHydrogenConcentration(this IRib rib, double value)
        {
            rib.SetGasConcentration(HydrogenConcentrationProperty, value);
        }

        /// <summary>
        /// Получить разницу давлений фиктивной ветви после взрыва в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Разница давлений фиктивной ветви после взрыва</returns>
        public static double AirOverturningDeltaP(this IRib rib)
        {
            return rib.PropertyValue(AirOverturningDeltaPProperty,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.0);
        }

        /// <summary>
        /// Установить разницу давлений фиктивной ветви после взрыва в полевой выработке
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="deltaP">Разница давлений фиктивной ветви после взрыва</param>
        public static void SetAirOverturningDeltaP(this IRib rib, double deltaP)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Negative values are ignored silently.
            if (deltaP.CompareTo(0) < 0)
            {
                return;
            }

            rib.CustomFields[AirOverturningDeltaPProperty] = deltaP.ToString(CultureInfo.InvariantCulture);
            rib[AirOverturningDeltaPProperty] = deltaP;
        }

        /// <summary>
        /// Получить значение свойства полевой выработки
        /// </summary>
        /// <remarks>При первом обращении к свойству чтение из CustomFields, далее из кэша в PropertyBag объекта.</remarks>
        /// <typeparam name="T">Тип свойства</typeparam>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="propertyName">Имя свойства</param>
        /// <param name="converter">Конвертер значения свойства</param>
        /// <param name="defaultValue">Значение свойства по умолчанию</param>
        /// <returns>Значение свойства</returns>
        [SuppressMessage("ReSharper", "PossibleInvalidCastExceptionInFormattingMethodWithNullableStructArgument")]
        private static T PropertyValue<T>(this IRib rib, string propertyName, Func<string, T> converter, T defaultValue)
        {
            // Reads are cached: a non-null value in the rib's property bag is returned as is and
            // CustomFields is not read again, so a setter that writes only CustomFields leaves an
            // earlier cached value in place. The cast to T throws if the bag holds a different
            // type under the same name.
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (rib[propertyName] != null)
            {
                return (T)rib[propertyName];
            }

            // An empty or missing CustomFields string gives the default value. A string the
            // converter cannot parse throws rather than falling back to the default.
            var value = defaultValue;

            var customValue = rib.CustomFields[propertyName];
            if (!string.IsNullOrEmpty(customValue))
            {
                value = converter(customValue);
            }

            // The result, including the default, is cached. Later reads of this rib return it even
            // if CustomFields changes, unless the setter also writes the property bag.
            rib[propertyName] = value;

            return value;
        }

        /// <summary>
        /// Получить значение расхода воздуха для режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима вентиляции</param>
        /// <returns>Расход для режима вентиляции</returns>
        public static double? VentModeQ(this IRib rib, Guid modeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeQs = rib.VentModeQs();

            if (!modeQs.ContainsKey(modeId))
            {
                return null;
            }

            return modeQs[modeId];
        }

        /// <summary>
        /// Получить значение типа воздушного потока для режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима вентиляции</param>
        /// <returns>Тип воздушного потока для режима вентиляции</returns>
        public static AirflowTypes? VentModeAirflowType(this IRib rib, Guid modeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeTypes = rib.VentModeAirflowTypes();

            if (!modeTypes.ContainsKey(modeId))
            {
                return null;
            }

            return modeTypes[modeId];
        }

        /// <summary>
        /// Словарь значений расхода воздуха для режима вентиляции
        /// </summary>
        /// <remarks>При первом обращении к свойству чтение из CustomFields, далее из кэша в PropertyBag объекта.</remarks>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Расходы по режимам вентиляции</returns>
        private static Dictionary<Guid, double> VentModeQs(this IRib rib)
        {
            // The dictionary is parsed once from CustomFields and then held in the property bag.
            // The Set, Add and Remove methods change this cached instance in place and then write
            // it back, so the cache and the stored string stay in step.
            if (!(rib[VentQsProperty] is Dictionary<Guid, double> modeQs))
            {
                // The stored format is "guid#value;guid#value". A missing field becomes an empty
                // string, so the result is an empty dictionary, not null.
                var intStrings = (rib.CustomFields[VentQsProperty] ?? "").Split(';');

                rib[VentQsProperty] = modeQs = new Dictionary<Guid, double>();

                for (int i = 0; i < intStrings.Length; i++)
                {
                    var keyValueStrings = intStrings[i].Split('#');
                    // Empty or malformed entries without a '#' are skipped. A bad Guid or number
                    // in a well-formed entry still throws.
                    if (keyValueStrings.Length < 2)
                    {
                        continue;
                    }

                    var key = Guid.Parse(keyValueStrings[0]);
                    var value = double.Parse(keyValueStrings[1], CultureInfo.InvariantCulture);

                    // With duplicate keys the first entry wins, and later ones are dropped
                    // silently.
                    if (!modeQs.ContainsKey(key))
                    {
                        modeQs.Add(key, value);
                    }
                }
            }
            return modeQs;
        }

        /// <summary>
        /// Словарь значений типов воздушных потока для режима вентиляции
        /// </summary>
        /// <remarks>При первом обращении к свойству чтение из CustomFields, далее из кэша в PropertyBag объекта.</remarks>
        /// <param name="rib">Полевая выработка</param>
        /// <returns>Типы воздушных потоков по режимам вентиляции</returns>
        private static Dictionary<Guid, AirflowTypes> VentModeAirflowTypes(this IRib rib)
        {
            if (!(rib[VentAirflowTypeProperty] is Dictionary<Guid, AirflowTypes> modeTypes))
            {
                // Same stored format as the flow dictionary, "guid#int;guid#int", where the int is
                // the AirflowTypes value.
                var intStrings = (rib.CustomFields[VentAirflowTypeProperty] ?? "").Split(';');

                rib[VentAirflowTypeProperty] = modeTypes = new Dictionary<Guid, AirflowTypes>();

                for (int i = 0; i < intStrings.Length; i++)
                {
                    var keyValueStrings = intStrings[i].Split('#');
                    if (keyValueStrings.Length < 2)
                    {
                        continue;
                    }

                    var key = Guid.Parse(keyValueStrings[0]);
                    // The enum cast does not check range, so an integer that is not a defined
                    // AirflowTypes value is kept as is.
                    var value = (AirflowTypes)int.Parse(keyValueStrings[1], CultureInfo.InvariantCulture);

                    // With duplicate keys the first entry wins.
                    if (!modeTypes.ContainsKey(key))
                    {
                        modeTypes.Add(key, value);
                    }
                }
            }
            return modeTypes;
        }

        /// <summary>
        /// Сохранить словарь значений расхода воздуха для режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeQs">Словарь значений расхода воздуха для режима вентиляции</param>
        private static void SaveVentModeQs(this IRib rib, Dictionary<Guid, double> modeQs)
        {
            var builder = new StringBuilder();
            // Pairs are written in the dictionary's enumeration order, and the reader accepts any
            // order. Numbers use the invariant culture so the '.' separator stays stable across
            // machine locales.
            var modeQsList = modeQs.ToList();
            for (int i = 0; i < modeQsList.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(";");
                }

                var mode = modeQsList[i];
                builder.Append(mode.Key);
                builder.Append("#");
                builder.Append(mode.Value.ToString(CultureInfo.InvariantCulture));
            }

            rib.CustomFields[VentQsProperty] = builder.ToString();
        }

        /// <summary>
        /// Сохранить словарь значений типов воздушных потоков для режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeTypes">Словарь значений типов воздушных потоков для режима вентиляции</param>
        private static void SaveVentModeAirflowTypes(this IRib rib, Dictionary<Guid, AirflowTypes> modeTypes)
        {
            var builder = new StringBuilder();
            var modeTypesList = modeTypes.ToList();
            for (int i = 0; i < modeTypesList.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(";");
                }

                var mode = modeTypesList[i];
                builder.Append(mode.Key);
                builder.Append("#");
                // Stored as the integer value of the enum, which VentModeAirflowTypes reads back
                // with int.Parse.
                builder.Append(((int)mode.Value).ToString(CultureInfo.InvariantCulture));
            }

            rib.CustomFields[VentAirflowTypeProperty] = builder.ToString();
        }

        /// <summary>
        /// Установить значение расхода воздуха для выбранного режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима</param>
        /// <param name="q">Расход воздуха</param>
        public static void SetVentModeQ(this IRib rib, Guid modeId, double q)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeQs = rib.VentModeQs();

            // This only changes an existing mode and never adds one; use AddVentModeQ for a new
            // mode. The string is rewritten either way.
            if (modeQs.ContainsKey(modeId))
            {
                modeQs[modeId] = q;
            }

            rib.SaveVentModeQs(modeQs);
        }

        /// <summary>
        /// Установить значение типа воздушного потока для выбранного режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима</param>
        /// <param name="type">Тип воздушного потока</param>
        public static void SetVentModeAirflowType(this IRib rib, Guid modeId, AirflowTypes type)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeTypes = rib.VentModeAirflowTypes();

            // This only changes an existing mode; use AddVentModeAirflowType for a new one.
            if (modeTypes.ContainsKey(modeId))
            {
                modeTypes[modeId] = type;
            }

            rib.SaveVentModeAirflowTypes(modeTypes);
        }

        /// <summary>
        /// Добавить значение расхода воздуха для выбранного режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима</param>
        /// <param name="q">Расход воздуха</param>
        public static void AddVentModeQ(this IRib rib, Guid modeId, double q)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeQs = rib.VentModeQs();

            // An existing value is kept, so Add never overwrites; use SetVentModeQ for that.
            if (!modeQs.ContainsKey(modeId))
            {
                modeQs.Add(modeId, q);
            }

            rib.SaveVentModeQs(modeQs);
        }

        /// <summary>
        /// Добавить значение типа воздушной струи для выбранного режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима</param>
        /// <param name="type">Тип воздушного потока в выработке</param>
        public static void AddVentModeAirflowType(this IRib rib, Guid modeId, AirflowTypes type)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeTypes = rib.VentModeAirflowTypes();

            // An existing value is kept and never overwritten.
            if (!modeTypes.ContainsKey(modeId))
            {
                modeTypes.Add(modeId, type);
            }

            rib.SaveVentModeAirflowTypes(modeTypes);
        }

        /// <summary>
        /// Удалить значение расхода воздуха для выбранного режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима</param>
        public static void RemoveVentModeQ(this IRib rib, Guid modeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeQs = rib.VentModeQs();

            if (modeQs.ContainsKey(modeId))
            {
                modeQs.Remove(modeId);
            }

            rib.SaveVentModeQs(modeQs);
        }

        /// <summary>
        /// Удалить значения типа воздушного потока для выбранного режима вентиляции
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="modeId">Идентификатор режима</param>
        public static void RemoveVentModeAirflowType(this IRib rib, Guid modeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            var modeTypes = rib.VentModeAirflowTypes();

            if (modeTypes.ContainsKey(modeId))
            {
                modeTypes.Remove(modeId);
            }

            rib.SaveVentModeAirflowTypes(modeTypes);
        }



        #region SC

        /// <summary>
        /// Вычислить избыточное давление в выработке в начальный период взрыва
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="pressure">Давление за фронтом воздушной ударной волны</param>
        /// <param name="explosionEnergy">Энергия взрыва</param>
        /// <returns>Избыточное давление</returns>
        public static double InitialPressure(this IRib rib, double pressure, double explosionEnergy)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // wa = 1.33·S^1.5/√π, an area-derived term that scales the energy contribution.
            double wa = 1.33 * Math.Pow(rib.CrossSectionArea(), 1.5) / Math.Sqrt(Math.PI);
            // MaxRibResistance is used here as a multiplier in the pressure formula, so changing
            // the resistance cap also changes this result.
            double powb = pressure + (AirGamma - 1) * AirRho * explosionEnergy * MaxRibResistance / wa;

            // This uses the exponents γ/(γ−1)=3.5 and 1/(γ−1)=2.5 for γ=1.4. The pressure must be
            // positive for the powers to be real.
            return Math.Pow(powb, AirGamma / (AirGamma - 1)) / Math.Pow(pressure, 1 / (AirGamma - 1));
        }

        /// <summary>
        /// Вычислить остаточное давление за расчетное время
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="pressureDif">Перепад давления</param>
        /// <param name="length">Длина выработки</param>
        /// <returns>Остаточное избыточное давление</returns>
        public static double FinalPressure(this IRib rib, double pressureDif, double length)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double p = rib.CrossSectionArea();
            double u = rib.CalculatePerimeter();
            double a = rib.CalculateAlpha();
            // The decay factor (4.1 − 3.1·e^(−0.03ΔP)) grows from 1 at ΔP=0 towards 4.1 for large
            // ΔP, so stronger waves decay faster.
            double coef = a * u * length * (4.1 - 3.1 * Math.Exp(-0.03 * pressureDif)) / p;
            return pressureDif * Math.Exp(-coef);
        }

        /// <summary>
        /// Вычислить давление в соединяющих выработках
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="ribs">Коллекция полевых выработок</param>
        /// <param name="pressureDif">Перепад ветви</param>
        /// <returns>Избыточное давление в соединительных выработках</returns>
        public static double PressureOnLinkingRib(this IRib rib, IEnumerable<IRib> ribs, double pressureDif)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (ribs == null)
            {
                throw new ArgumentNullException(nameof(ribs));
            }

            double rLink = 0;
            foreach (var r in ribs)
            {
                rLink += r.CrossSectionArea();
            }

            // With an empty collection or zero total area, rLink is 0 and mult becomes infinity or
            // NaN.
            double mult = rib.CrossSectionArea() / rLink;

            return pressureDif * Math.Pow(mult, AirGamma / (AirGamma - 1));
        }

        /// <summary>
        /// Вычислить остаточное избыточное давление воздушного за вентиляционным сооружением
        /// </summary>
        /// <param name="rib">Полевая выработка</param>
        /// <param name="item">построение в выработке</param>
        /// <param name="pressureDif">Перепад ветви</param>
        /// <returns>Остаточное избыточное давление воздушного</returns>
        public static double VenPressure(this IRib rib, IRibItem item, double pressureDif)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // item is not null-checked.
            double resist = item.CalculateBulkheadR();
            // The same decay factor as in FinalPressure, applied with the item's bulkhead
            // resistance times S².
            double pow = resist * Math.Pow(rib.CrossSectionArea(), 2) * (4.1 - 3.1 * Math.Exp(-0.03 * pressureDif));
            return pressureDif * Math.Exp(-pow);
        }

        #endregion SC
    }
}
