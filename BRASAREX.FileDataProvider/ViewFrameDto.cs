using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;
using System.Globalization;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Класс данных, определяющий кадр, отображающий схему выработок.
    /// </summary>
    internal class ViewFrameDto : DataTransferObject
    {
        /// <summary>
        /// Наименование тэга, в котором хранятся данные кадра.
        /// </summary>
        public const string XmlTag = "viewFrame";
        /// <summary>
        /// Наименование аттрибута "идентификатор кадра".
        /// </summary>
        public const string IdAttribute = "id";
        /// <summary>
        /// Наименование аттрибута "наименование кадра".
        /// </summary>
        public const string NameAttribute = "name";
        /// <summary>
        /// Наименование аттрибута "отметка левого края кадра по оси X".
        /// </summary>
        public const string TopLeftXAttribute = "topLeftX";
        /// <summary>
        /// Наименование аттрибута "отметка левого края кадра по оси Y".
        /// </summary>
        public const string TopLeftYAttribute = "topLeftY";
        /// <summary>
        /// Наименование аттрибута "ширина кадра".
        /// </summary>
        public const string WidthAttribute = "width";
        /// <summary>
        /// Наименование аттрибута "высота кадра".
        /// </summary>
        public const string HeightAttribute = "height";
        /// <summary>
        /// Наименование аттрибута "тип проекции".
        /// </summary>
        public const string ProjectionTypeAttribute = "projectionType";
        /// <summary>
        /// Наименование аттрибута "угол поворота земной поверхности".
        /// </summary>
        public const string GroundRotationAngleAttribute = "groundRotationAngle";
        /// <summary>
        /// Наименование аттрибута "угол OY".
        /// </summary>
        public const string OYAngleAttribute = "oyAngle";
        /// <summary>
        /// Наименование аттрибута "искажение по OY".
        /// </summary>
        public const string OYDistortionAttribute = "oyDistortion";
        /// <summary>
        /// Наименование аттрибута "угол верха".
        /// </summary>
        public const string OverheadAngleAttribute = "overheadAngle";
        /// <summary>
        /// Наименование аттрибута "искажение по OZ".
        /// </summary>
        public const string OZDistortionAttribute = "ozDistortion";

        /// <summary>
        /// Идентификатор кадра для того, чтобы также классифицировать его, как объект.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Наименование кадра.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Отметка левого края кадра по оси X.
        /// </summary>
        public double TopLeftX { get; set; }
        /// <summary>
        /// Отметка левого края кадра по оси Y.
        /// </summary>
        public double TopLeftY { get; set; }
        /// <summary>
        /// Ширина кадра.
        /// </summary>
        public double Width { get; set; }
        /// <summary>
        /// Высота кадра.
        /// </summary>
        public double Height { get; set; }
        /// <summary>
        /// Тип проекции (-1, если не задан).
        /// </summary>
        public int ProjectionType { get; set; }
        /// <summary>
        /// Угол поворота земной поверхности.
        /// </summary>
        public double GroundRotationAngle { get; set; }
        /// <summary>
        /// Угол наклона оси OY.
        /// </summary>
        public double OYAngle { get; set; }
        /// <summary>
        /// Искажение округлости по оси OY.
        /// </summary>
        public double OYDistortion { get; set; }
        /// <summary>
        /// Угол верха.
        /// </summary>
        public double OverheadAngle { get; set; }
        /// <summary>
        /// Искажение округлости по оси OZ.
        /// </summary>
        public double OZDistortion { get; set; }

        /// <summary>
        /// Чтение из XML-файла.
        /// </summary>
        /// <param name="reader">Объект, осуществляющий чтение из XML-файла.</param>
        public override void ReadXml(XmlReader reader)
        {
            // The tag name is not passed here, so this reader does not check that the element is
            // XmlTag; the caller must position the reader on the frame element.
            XmlHelper.ReadXmlTag(reader, () =>
            {
                // A missing id falls back to Guid.Empty, so several frames read without ids share
                // one identifier.
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true) ?? Guid.Empty;
                // Name has no fallback and keeps whatever the helper returns for an absent
                // attribute.
                Name = XmlHelper.ReadStringAttribute(reader, NameAttribute, true);
                // The first four geometry attributes are passed true and default to 0, so a frame
                // without them loads with zero width and height at the origin.
                TopLeftX = XmlHelper.ReadDoubleAttribute(reader, TopLeftXAttribute, true) ?? 0;
                TopLeftY = XmlHelper.ReadDoubleAttribute(reader, TopLeftYAttribute, true) ?? 0;
                Width = XmlHelper.ReadDoubleAttribute(reader, WidthAttribute, true) ?? 0;
                Height = XmlHelper.ReadDoubleAttribute(reader, HeightAttribute, true) ?? 0;
                // Projection and angle attributes are passed false; an absent projection type
                // becomes -1, meaning not set, while the angles and distortions become 0.
                ProjectionType = XmlHelper.ReadIntAttribute(reader, ProjectionTypeAttribute, false) ?? -1;
                GroundRotationAngle = XmlHelper.ReadDoubleAttribute(reader, GroundRotationAngleAttribute, false) ?? 0;
                OYAngle = XmlHelper.ReadDoubleAttribute(reader, OYAngleAttribute, false) ?? 0;
                OYDistortion = XmlHelper.ReadDoubleAttribute(reader, OYDistortionAttribute, false) ?? 0;
                OverheadAngle = XmlHelper.ReadDoubleAttribute(reader, OverheadAngleAttribute, false) ?? 0;
                OZDistortion = XmlHelper.ReadDoubleAttribute(reader, OZDistortionAttribute, false) ?? 0;
            }, null);
        }

        /// <summary>
        /// Запись в XML-файл.
        /// </summary>
        /// <param name="writer">Объект, осуществляющий запись в XML-файл.</param>
        public override void WriteXml(XmlWriter writer)
        {
            // Every attribute is written on each save, so a file saved here always carries the
            // optional projection values, including -1 for an unset projection type.
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // Guid.ToString gives the hyphenated "D" form, for example
                // 24a2b877-a07c-48a1-9d8a-13c83a595a4e.
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(NameAttribute, Name);

                // Invariant culture keeps the dot as decimal separator, so 12.5 is not written as
                // 12,5 under a Russian locale and the file reads back the same on any machine.
                writer.WriteAttributeString(TopLeftXAttribute, TopLeftX.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(TopLeftYAttribute, TopLeftY.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(WidthAttribute, Width.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(HeightAttribute, Height.ToString(CultureInfo.InvariantCulture));
                // ProjectionType is formatted with invariant culture too, so -1 keeps a plain
                // minus sign whatever the locale.
                writer.WriteAttributeString(ProjectionTypeAttribute, ProjectionType.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(GroundRotationAngleAttribute, GroundRotationAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OYAngleAttribute, OYAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OYDistortionAttribute, OYDistortion.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OverheadAngleAttribute, OverheadAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OZDistortionAttribute, OZDistortion.ToString(CultureInfo.InvariantCulture));
            });
        }
    }
}
