using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Типы поперечного сечения выработки.
    /// </summary>
    public class CrossSectionType : IXmlSerializable
    {
        /// <summary>
        /// Минимальное отношение периметра выработки в свету к квадратному корню из площади сечения в свету.
        /// Соответствует сечению в форме круга.
        /// </summary>
        public static readonly double MinPerimeterToAreaRatio = Math.Round(2 * Math.Sqrt(Math.PI), 3);

        /// <summary>
        /// Площадь сечения выработки <see cref="CrossSectionType"/> по умолчанию.
        /// </summary>
        public const double DefaultCrossArea = 10;

        /// <summary>
        /// Тэг XML <see cref="CrossSectionType"/>.
        /// </summary>
        public const string XmlTag = "crossSectionType";

        /// <summary>
        /// Атрибут ИД в XML-документе.
        /// </summary>
        public const string IdAttribute = "id";

        /// <summary>
        /// Атрибут Имя в XML-документе.
        /// </summary>
        public const string NameAttribute = "name";

        /// <summary>
        /// Атрибут Коэффициент в XML-документе.
        /// </summary>
        public const string PerimeterToAreaRatioAttribute = "perimeterToAreaRatio";

        /// <summary>
        /// Атрибут Минимальная площадь в XML-документе.
        /// </summary>
        public const string MinCrossAreaAttribute = "minArea";

        /// <summary>
        /// Атрибут Максимальная площадь в XML-документе.
        /// </summary>
        public const string MaxCrossAreaAttribute = "maxArea";

        /// <summary>
        /// Raw stored values. The public getters clamp the ratio and swap reversed area bounds, so
        /// these fields can hold values the properties never return.
        /// </summary>
        private double _perimeterToAreaRatio;
        private string _name;
        private double? _minCrossArea;
        private double? _maxCrossArea;

        /// <summary>
        /// Создает экземпляр типа поперечного сечения выработки <see cref="CrossSectionType"/>,
        /// готовый для десерилизации из XML.
        /// </summary>
        public CrossSectionType()
        {
            // A fresh Id is generated here so that ReadXml can keep it when the file has no id
            // attribute.
            Id = Guid.NewGuid();
            Name = string.Empty;
        }

        /// <summary>
        /// Идентификатор типа поперечного сечения выработки.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Название типа горной выработки.
        /// </summary>
        public string Name
        {
            get { return _name ?? string.Empty; }
            set { _name = value; }
        }

        /// <summary>
        /// Минимальная допустимая площадь сечения выработки в свету, м2.
        /// </summary>
        /// <remarks>
        /// Null - минимальная площадь не определена.
        /// </remarks>
        public double? MinCrossArea
        {
            get
            {
                // Lifted comparisons are false when either bound is null, so a single bound is
                // returned as is. When the stored bounds are reversed, the two getters swap them:
                // a stored minimum of 12 and maximum of 8 read as 8 and 12.
                if (_minCrossArea > _maxCrossArea && _minCrossArea != null && _maxCrossArea != null)
                {
                    return _maxCrossArea;
                }
                return _minCrossArea;
            }
            set
            {
                // A negative value is ignored and the previous bound stays. Null is accepted and
                // clears the bound, because the lifted comparison with null is false.
                if (value < 0)
                {
                    return;
                }
                _minCrossArea = value;
            }
        }

        /// <summary>
        /// Максимальная допустимая площадь сечения выработки в свету, м2.
        /// </summary>
        /// <remarks>
        /// Null - максимальная площадь не определена.
        /// </remarks>
        public double? MaxCrossArea
        {
            get
            {
                // Mirror of the MinCrossArea getter: with reversed stored bounds, the larger
                // stored value is returned as the maximum.
                if (_maxCrossArea < _minCrossArea && _minCrossArea != null && _maxCrossArea != null)
                {
                    return _minCrossArea;
                }
                return _maxCrossArea;
            }
            set
            {
                // Same rule as the minimum: negative values are ignored and null clears the bound.
                if (value < 0)
                {
                    return;
                }
                _maxCrossArea = value;
            }
        }

        // ReSharper disable UnusedAutoPropertyAccessor.Global

        /// <summary>
        /// Коэффициент между периметром и площадью сечения по умолчанию.
        /// </summary>
        /// <remarks>
        /// Равен отношению периметра выработки в свету к квадратному корню из площади её сечения в свету.
        /// Значение меньше <see cref="MinPerimeterToAreaRatio"/> (для круга) заменяется на <see cref="MinPerimeterToAreaRatio"/>.
        /// </remarks>
        public double PerimeterToAreaRatio
        {
            // Values below the circle ratio read as MinPerimeterToAreaRatio, including the 0 that
            // ReadXml stores when the attribute is absent. The stored value itself is kept. For a
            // circle P = 2 pi r and A = pi r^2, so P / sqrt(A) = 2 sqrt(pi) = 3.5449, rounded to
            // 3.545.
            get { return _perimeterToAreaRatio < MinPerimeterToAreaRatio ? MinPerimeterToAreaRatio : _perimeterToAreaRatio; }
            set { _perimeterToAreaRatio = value; }
        }

        /// <summary>
        /// Вспомогательный метод. Схема XML не используется.
        /// </summary>
        /// <returns>Всегда null.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Вспомогательный метод. Генерирует экземпляр типа поперечного сечения выработки для нужд десериализации из XML.
        /// </summary>
        /// <param name="reader">Объект для чтения данных из XML-документа.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Attributes are assigned through the properties, so the setter rules apply to file
            // values.
            reader.ReadXmlTag(() =>
            {
                // Считываем Id, Тип выработки
                Id = reader.ReadGuidAttribute(IdAttribute, false) ?? Id;
                // An unset name reads back as an empty string through the getter.
                Name = reader.ReadStringAttribute(NameAttribute, false);
                // An absent ratio is stored as 0, and the getter then reads it as 3.545.
                PerimeterToAreaRatio = reader.ReadDoubleAttribute(PerimeterToAreaRatioAttribute, true) ?? 0;
                // A negative area in the file is dropped by the setter and the bound stays unset.
                // Bounds are reconciled when read, so the order of these two assignments does not
                // matter.
                MinCrossArea = reader.ReadDoubleAttribute(MinCrossAreaAttribute, false);
                MaxCrossArea = reader.ReadDoubleAttribute(MaxCrossAreaAttribute, false);
            });
        }

        /// <summary>
        /// Вспомогательный метод. Сохраняет экземпляр типа поперечного сечения выработки в XML.
        /// </summary>
        /// <param name="writer">Объект для записи данных в XML-документ.</param>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteXmlTag(XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                // An empty name is left out of the XML.
                if (!string.IsNullOrEmpty(Name))
                {
                    writer.WriteAttributeString(NameAttribute, Name);
                }
                // The clamped getter value is written, so a stored ratio below 3.545 is saved as
                // 3.545. Invariant culture keeps the decimal point independent of the system
                // locale.
                writer.WriteAttributeString(PerimeterToAreaRatioAttribute, PerimeterToAreaRatio.ToString(CultureInfo.InvariantCulture));
                // Bounds are written from the getters, so reversed stored bounds are saved already
                // swapped. An undefined bound is left out.
                if (MinCrossArea != null)
                {
                    writer.WriteAttributeString(MinCrossAreaAttribute, MinCrossArea.Value.ToString(CultureInfo.InvariantCulture));
                }
                if (MaxCrossArea != null)
                {
                    writer.WriteAttributeString(MaxCrossAreaAttribute, MaxCrossArea.Value.ToString(CultureInfo.InvariantCulture));
                }
            });
        }

        /// <summary>
        /// Возвращает значение площади по умолчанию.
        /// </summary>
        public double? FindDefaultCrossArea()
        {
            // Midpoint of the two bounds, e.g. 8 and 12 give 10. With one bound, that bound is
            // returned; with none, the result is null.
            if (MinCrossArea.HasValue && MaxCrossArea.HasValue)
            {
                return (MinCrossArea.Value + MaxCrossArea.Value) / 2;
            }
            if (MinCrossArea.HasValue)
            {
                return MinCrossArea.Value;
            }
            if (MaxCrossArea.HasValue)
            {
                return MaxCrossArea.Value;
            }
            return null;
        }

        /// <summary>
        /// Проверяет допустимость задания площади поперечного сечения в свету.
        /// </summary>
        /// <param name="crossArea">Площадь поперечного сечения в свету.</param>
        /// <returns>
        /// Истина, если выработка <paramref name="crossArea"/> допустима для данного типа поперечного сечения, иначе - ложь.
        /// </returns>
        public bool CrossAreaIsValid(double crossArea)
        {
            // Both bounds are inclusive: with bounds 8 and 12, areas of 8 and 12 are valid and
            // 12.01 is not.
            if (MinCrossArea.HasValue && MaxCrossArea.HasValue)
            {
                return MinCrossArea.Value <= crossArea && crossArea <= MaxCrossArea.Value;
            }
            if (MinCrossArea.HasValue)
            {
                return MinCrossArea.Value <= crossArea;
            }
            if (MaxCrossArea.HasValue)
            {
                return crossArea <= MaxCrossArea.Value;
            }
            // With no bounds, any non-negative area is valid. NaN fails every comparison, so it is
            // never valid.
            return crossArea >= 0;
        }

        /// <summary>
        /// Вычисляет величину периметра горной выработки в свету.
        /// </summary>
        /// <param name="crossArea">Площадь сечения горной выработки в свету.</param>
        /// <param name="perimeterToAreaRatio">Отношение периметра выработки к площади поперечного сечения в свету.</param>
        /// <returns>
        /// Возвращает величину периметра горной выработки в свету или нуль, если аргументы отрицательны.
        /// </returns>
        /// <remarks>
        /// Округление выполняется до сотых долей.
        /// </remarks>
        public static double CalculatePerimeter(double crossArea, double perimeterToAreaRatio)
        {
            // A negative area or ratio yields 0 instead of the NaN that Math.Sqrt would give. The
            // ratio is used as given, without the clamp applied by the property. Example: area 10
            // m2 and ratio 4 give sqrt(10) * 4 = 12.649, rounded away from zero to 12.65.
            return crossArea < 0 || perimeterToAreaRatio < 0 ? 0 : Math.Round(Math.Sqrt(crossArea) * perimeterToAreaRatio, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Вычисляет величину периметра горной выработки.
        /// </summary>
        /// <param name="crossArea">Площадь сечения горной выработки в свету.</param>
        /// <returns>Возвращает величину периметра горной выработки в свету или нуль, если значение не может быть вычислено.</returns>
        /// <remarks>
        /// Величина периметра вычисляется по формуле S = 2sqrt(pi * Aref) * (PerimeterToAreaRatio / MinPerimeterToAreaRatio)
        /// Округление выполняется до сотых долей.
        /// </remarks>
        public double CalculatePerimeter(double crossArea)
        {
            // Uses the clamped PerimeterToAreaRatio, so for a non-negative area the result is
            // never below the circle perimeter: area 10 m2 gives at least sqrt(10) * 3.545 =
            // 11.21.
            return CalculatePerimeter(crossArea, PerimeterToAreaRatio);
        }
    }
}
