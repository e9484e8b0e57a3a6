using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Типы поверхностей горных выработок.
    /// </summary>
    public class SurfaceType : IXmlSerializable
    {
        /// <summary>
        /// Тэг XML <see cref="SurfaceType"/>.
        /// </summary>
        public const string XmlTag = "surfaceType";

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
        public const string AlphaAttribute = "alpha";

        /// <summary>
        /// Атрибут Источник в XML-документе.
        /// </summary>
        public const string SourceAttribute = "source";

        /// <summary>
        /// Атрибут Область применения в XML-документе.
        /// </summary>
        public const string ApplicationAreaAttribute = "applicationArea";

        /// <summary>
        /// Raw values: the getters map null strings to empty and a negative alpha to 0.0001.
        /// </summary>
        private double _alpha;
        private string _name;
        private string _source;
        private string _applicationArea;

        // ReSharper disable UnusedAutoPropertyAccessor.Global

        /// <summary>
        /// Создает экземпляр типа поверхности горной выработки <see cref="SurfaceType"/>.
        /// </summary>
        public SurfaceType()
        {
            // A fresh Id lets ReadXml keep it when the file has no id attribute.
            Id = Guid.NewGuid();
            Name = string.Empty;
            // Alpha starts from AirOptions.Default, read once at construction.
            Alpha = AirOptions.Default.DefaultAlpha;
            Source = string.Empty;
            ApplicationArea = string.Empty;
        }

        /// <summary>
        /// Идентификатор типа поверхности горной выработки.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Название типа поверхности горной выработки.
        /// </summary>
        public string Name
        {
            get { return _name ?? string.Empty; }
            set { _name = value; }
        }

        /// <summary>
        /// Коэффициент трения поверхности.
        /// </summary>
        public double Alpha
        {
            // Negative stored coefficients read as 0.0001, so the getter never returns a negative
            // value; zero is returned unchanged.
            get { return _alpha < 0 ? 0.0001 : _alpha; }
            set { _alpha = value; }
        }

        /// <summary>
        /// Источник данных коэффициента трения.
        /// </summary>
        public string Source
        {
            get { return _source ?? string.Empty; }
            set { _source = value; }
        }

        /// <summary>
        /// Область применения типа поверхности.
        /// </summary>
        public string ApplicationArea
        {
            get { return _applicationArea ?? string.Empty; }
            set { _applicationArea = value; }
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
        /// Вспомогательный метод. Генерирует экземпляр типа поверхности горной выработки для нужд десериализации из XML.
        /// </summary>
        /// <param name="reader">Объект для чтения данных из XML-документа.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // A missing id keeps the constructor's Guid, unlike RibType.ReadXml.
            reader.ReadXmlTag(() =>
            {
                // Считываем Id, Тип выработки
                Id = reader.ReadGuidAttribute(IdAttribute, false) ?? Id;
                // Unset strings read back as empty through the getters.
                Name = reader.ReadStringAttribute(NameAttribute, false);
                // A missing coefficient is stored as 0, replacing the AirOptions default; a
                // negative one reads back as 0.0001.
                Alpha = reader.ReadDoubleAttribute(AlphaAttribute, true) ?? 0;
                Source = reader.ReadStringAttribute(SourceAttribute, false);
                ApplicationArea = reader.ReadStringAttribute(ApplicationAreaAttribute, false);
            });
        }

        /// <summary>
        /// Вспомогательный метод. Сохраняет экземпляр типа поверхности горной выработки в XML.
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
                // Text attributes are always written, as empty strings when unset, whereas
                // CrossSectionType leaves out an empty name.
                writer.WriteAttributeString(NameAttribute, Name);
                // The getter value is written, so a negative stored coefficient is saved as
                // 0.0001. Invariant culture keeps the decimal point independent of the system
                // locale.
                writer.WriteAttributeString(AlphaAttribute, Alpha.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(SourceAttribute, Source);
                writer.WriteAttributeString(ApplicationAreaAttribute, ApplicationArea);
            });
        }
    }
}
