using System;
using System.Globalization;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Представляет тип горной выработки.
    /// </summary>
    public class RibType : IXmlSerializable
    {
        /// <summary>
        /// Тэг XML <see cref="RibType"/>.
        /// </summary>
        public const string XmlTag = "ribType";

        /// <summary>
        /// Атрибут ИД в XML-документе.
        /// </summary>
        public const string IdField = "id";

        /// <summary>
        /// Атрибут Имя в XML-документе.
        /// </summary>
        public const string NameField = "name";

        /// <summary>
        /// Атрибут Площадь выработки в XML-документе.
        /// </summary>
        public const string CrossSectionAreaField = "defaultCrossSectionArea";

        /// <summary>
        /// Атрибут Скорость в XML-документе.
        /// </summary>
        public const string MaxAirVelocityField = "defaultMaxAirVelocity";

        /// <summary>
        /// Атрибут Форма поперечиного сечения в XML-документе.
        /// </summary>
        public const string CrossSectionTypeIdField = "crossSectionTypeId";

        /// <summary>
        /// Атрибут Тип поверхности в XML-документе.
        /// </summary>
        public const string SurfaceTypeIdField = "surfaceTypeId";

        /// <summary>
        /// Атрибут Капитальные затраты в XML-документе.
        /// </summary>
        public const string CapitalCostsField = "capitalCosts";

        /// <summary>
        /// Атрибут Эксплуатационные затраты в XML-документе.
        /// </summary>
        public const string OperatingCostsField = "operatingCosts";

        /// <summary>
        /// Атрибут Ремонтный процент в XML-документе.
        /// </summary>
        public const string MaintenancePIField = "maintenancePI";

        /// <summary>
        /// Атрибут Цвет в XML-документе.
        /// </summary>
        public const string ColorField = "color";

        /// <summary>
        /// Атрибут Статус по умолчанию в XML-документе.
        /// </summary>
        public const string IsDefaultField = "isDefault";

        /// <summary>
        /// Цвет подсветки выработок по умолчанию.
        /// </summary>
        private static readonly Color[] _defaultColors =
        {
            Colors.LightBlue, Colors.LightGreen, Colors.Red, Colors.LightYellow,
            Colors.Magenta, Colors.Olive, Colors.LightGray
        };

        private double _crossSectionArea;

        private string _name;

        /// <summary>
        /// Shared by all instances, so each new RibType takes the next palette colour in turn,
        /// whichever catalogue it ends up in.
        /// </summary>
        private static int _currentColorIndex = 0;

        // ReSharper disable once InconsistentNaming
        private double? _defaultMaxAirVelocity;
        private double? _capitalCosts;
        private double? _operatingCosts;
        private double? _maintenancePI;

        // ReSharper disable UnusedAutoPropertyAccessor.Global

        /// <summary>
        /// Создает экземпляр типа горной выработки <see cref="RibType"/>,
        /// готовый для десерилизации из XML.
        /// </summary>
        public RibType()
        {
            // Id and Name get placeholders. ReadXml overwrites Id, with Guid.Empty when the
            // attribute is missing.
            Id = Guid.NewGuid();
            Name = string.Empty;
            // Defaults are read once from AirOptions.Default at construction. The velocity passes
            // through its setter, so it is raised to at least 0.1.
            CrossSectionArea = AirOptions.Default.DefaultCrossSectionArea;
            MaxAirVelocity = AirOptions.Default.DefaultMaxAirVelocity;
            // Every construction advances the shared palette index, including Copy and XML
            // loading, both of which then replace the colour.
            Color = DefaultColor();
        }

        /// <summary>
        /// Идентификатор типа горной выработки.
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
        /// Тип поперечного сечения выработки.
        /// </summary>
        public Guid? CrossSectionTypeId { get; set; }

        /// <summary>
        /// Возвращает значение типа поперечного сечения выработки.
        /// </summary>
        /// <returns>
        /// Возвращает значение типа поперечного сечения выработки или null, если тип не задан или не найден.
        /// </returns>
        public CrossSectionType CrossSectionType()
        {
            // The lookup always goes through RibTypeService.Default, not through whichever service
            // instance holds this rib type. An id with no registered type also gives null.
            return CrossSectionTypeId == null ? null : RibTypeService.Default.FindCrossSectionType(CrossSectionTypeId.Value);
        }

        /// <summary>
        /// Тип поверхности, покрывающей стены горной выработки.
        /// </summary>
        public Guid? SurfaceTypeId { get; set; }

        /// <summary>
        /// Возвращает значение типа поверхности горной выработки.
        /// </summary>
        /// <returns>
        /// Возвращает значение типа поверхности горной выработки или null, если тип не задан или не найден.
        /// </returns>
        public SurfaceType SurfaceType()
        {
            return SurfaceTypeId == null ? null : RibTypeService.Default.FindSurfaceType(SurfaceTypeId.Value);
        }

        /// <summary>
        /// Площадь поперечного сечения горной выработки по умолчанию, м2.
        /// </summary>
        public double CrossSectionArea
        {
            // Negative stored areas read as 0.1; zero is returned unchanged.
            get { return _crossSectionArea < 0 ? 0.1 : _crossSectionArea; }
            set { _crossSectionArea = value; }
        }

        /// <summary>
        /// Максимально допустимая скорость воздуха в выработке, м/с.
        /// </summary>
        public double? MaxAirVelocity
        {
            get { return _defaultMaxAirVelocity; }
            set
            {
                // Values below 0.1 m/s are raised to 0.1. Null is kept, because the lifted
                // comparison with null is false.
                if (value < 0.1)
                {
                    value = 0.1;
                }

                _defaultMaxAirVelocity = value;
            }
        }

        /// <summary>
        /// Капитальные затраты на поддержание выработки в равновесном состоянии, руб/м.
        /// </summary>
        /// <remarks>
        /// Неотрицательное значение. 
        /// Отрицательное значение при записи заменяется нулём.
        /// </remarks>
        // ReSharper disable once InconsistentNaming
        public double? CapitalCosts
        {
            get { return _capitalCosts; }
            set
            {
                // Null passes through unchanged; only a negative value is replaced by zero.
                if (value < 0)
                {
                    value = 0;
                }
                _capitalCosts = value;
            }
        }

        /// <summary>
        /// Эксплуатационные затраты на поддержание выработки в равновесном состоянии, руб/м.
        /// </summary>
        /// <remarks>
        /// Неотрицательное значение. 
        /// Отрицательное значение при записи заменяется нулём.
        /// </remarks>
        public double? OperatingCosts
        {
            get { return _operatingCosts; }
            set
            {
                // Same rule as CapitalCosts: null is kept, negative becomes zero.
                if (value < 0)
                {
                    value = 0;
                }
                _operatingCosts = value;
            }
        }

        /// <summary>
        /// Ремонтный процент.
        /// </summary>
        /// <remarks>
        /// Значение меньше нуля или больше ста игнорируется. Если значение не задано, возвращается нуль.
        /// </remarks>
        // ReSharper disable once InconsistentNaming
        public double MaintenancePI
        {
            // Unset reads as 0, so callers cannot tell an unset value from an explicit zero.
            get { return _maintenancePI ?? 0; }
            set
            {
                // Out-of-range values are ignored and the previous value stays. The limits 0 and
                // 100 themselves are accepted.
                if (value < 0 || value > 100)
                {
                    return;
                }
                _maintenancePI = value;
            }
        }

        /// <summary>
        /// Цвет подсветки выработок.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Признак типа выработки по умолчанию.
        /// </summary>
        /// <value>Истина, если тип горной выработки используется по умолчанию.</value>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Генерирует цвет подсветки по умолчанию.
        /// </summary>
        /// <returns>Возвращает цвет подсветки типа горных выработок по умолчанию.</returns>
        private Color DefaultColor()
        {
            // The index cycles through the seven palette colours: the eighth rib type created gets
            // the first colour again.
            var result = _defaultColors[_currentColorIndex % _defaultColors.Length];
            _currentColorIndex++;
            return result;
        }

        /// <summary>
        /// Возвращает новый экземпляр типа горной выработки, идентичный данному.
        /// </summary>
        /// <returns>Возвращает копию типа горной выработки.</returns>
        public RibType Copy()
        {
            // The copy keeps the same Id, so RibTypeService.AddRibType ignores it while the
            // original is registered. Values pass through the getters: an unset MaintenancePI
            // becomes an explicit 0, and a negative area becomes 0.1. The constructor also
            // consumes a palette colour before Color is overwritten.
            return new RibType
            {
                Id = Id,
                Name = Name,
                Color = Color,
                CapitalCosts = CapitalCosts,
                OperatingCosts = OperatingCosts,
                MaintenancePI = MaintenancePI,
                IsDefault = IsDefault,
                CrossSectionArea = CrossSectionArea,
                MaxAirVelocity = MaxAirVelocity,
                SurfaceTypeId = SurfaceTypeId,
                CrossSectionTypeId = CrossSectionTypeId
            };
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
        /// Вспомогательный метод. Генерирует экземпляр типа горной выработки для нужд десериализации из XML.
        /// </summary>
        /// <param name="reader">Объект для чтения данных из XML-документа.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Unlike the other types, a missing id yields Guid.Empty instead of keeping the
            // constructor's Guid.
            reader.ReadXmlTag(() =>
            {
                // Считываем Id, Тип выработки
                Id = reader.ReadGuidAttribute(IdField, true) ?? Guid.Empty;
                Name = reader.ReadStringAttribute(NameField, true);
                CrossSectionTypeId = reader.ReadGuidAttribute(CrossSectionTypeIdField, false);
                SurfaceTypeId = reader.ReadGuidAttribute(SurfaceTypeIdField, false);
                // A missing area is stored as 0, which the getter returns unchanged.
                CrossSectionArea = reader.ReadDoubleAttribute(CrossSectionAreaField, true) ?? 0;
                // A missing velocity sets null, replacing the AirOptions default from the
                // constructor. A present value below 0.1 is raised to 0.1.
                MaxAirVelocity = reader.ReadDoubleAttribute(MaxAirVelocityField, false);
                CapitalCosts = reader.ReadDoubleAttribute(CapitalCostsField, false);
                OperatingCosts = reader.ReadDoubleAttribute(OperatingCostsField, false);
                // A missing value sets 0. A value outside 0..100 is ignored, and the property then
                // reads 0.
                MaintenancePI = reader.ReadDoubleAttribute(MaintenancePIField, false) ?? 0;
                // The colour is stored as a signed ARGB integer, matching Color.ToArgb in
                // WriteXml. A missing attribute is read as the integer 0, replacing the palette
                // colour from the constructor.
                Color = ColorExtensions.FromArgb(reader.ReadIntAttribute(ColorField, false) ?? 0);
                IsDefault = reader.ReadBoolAttribute(IsDefaultField, false) ?? false;
            });
        }

        /// <summary>
        /// Вспомогательный метод. Сохраняет экземпляр типа горной выработки в XML.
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
                writer.WriteAttributeString(IdField, Id.ToString());
                // Name is always written, even when empty.
                writer.WriteAttributeString(NameField, Name);
                if (CrossSectionTypeId != null)
                {
                    writer.WriteAttributeString(CrossSectionTypeIdField, CrossSectionTypeId.Value.ToString());
                }
                if (SurfaceTypeId != null)
                {
                    writer.WriteAttributeString(SurfaceTypeIdField, SurfaceTypeId.Value.ToString());
                }
                // The getter value is written, so a negative stored area is saved as 0.1.
                writer.WriteAttributeString(CrossSectionAreaField, CrossSectionArea.ToString(CultureInfo.InvariantCulture));
                if (MaxAirVelocity != null)
                {
                    writer.WriteAttributeString(MaxAirVelocityField, MaxAirVelocity.Value.ToString(CultureInfo.InvariantCulture));
                }
                if (CapitalCosts != null)
                {
                    writer.WriteAttributeString(CapitalCostsField, CapitalCosts.Value.ToString(CultureInfo.InvariantCulture));
                }
                if (OperatingCosts != null)
                {
                    writer.WriteAttributeString(OperatingCostsField, OperatingCosts.Value.ToString(CultureInfo.InvariantCulture));
                }
                // Always written, as 0 when unset, so a reload turns an unset value into an
                // explicit 0.
                writer.WriteAttributeString(MaintenancePIField, MaintenancePI.ToString(CultureInfo.InvariantCulture));
                // Written as a signed decimal integer, the form ReadIntAttribute reads back in
                // ReadXml.
                writer.WriteAttributeString(ColorField, Color.ToArgb().ToString());
                writer.WriteAttributeString(IsDefaultField, IsDefault.ToString());
            });
        }
    }
}
