/*
 * Converts a view frame's position, size, projection type and angle settings to and from one XML
 * element, with each value held in its own attribute. ReadXml fills the properties from the
 * element's attributes through XmlHelper, and WriteXml writes the same attributes back. The
 * attribute-name constants are what tie the two directions together. Numbers are written with the
 * invariant culture, so the text does not depend on the user's locale.
 */
using System;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class ViewFrameDto : DataTransferObject
    {
        #region Constant

        public const string XmlTag = "viewFrame";
        public const string IdAttribute = "id";
        public const string NameAttribute = "name";
        public const string TopLeftXAttribute = "topLeftX";
        public const string TopLeftYAttribute = "topLeftY";
        public const string WidthAttribute = "width";
        public const string HeightAttribute = "height";

        public const string ProjectionTypeAttribute = "projectionType";

        public const string GroundRotationAngleAttribute = "groundRotationAngle";
        public const string OYAngleAttribute = "oyAngle";
        public const string OYDistortionAttribute = "oyDistortion";
        public const string OverheadAngleAttribute = "overheadAngle";
        public const string OZDistortionAttribute = "ozDistortion";

        #endregion

        #region Properties

        public Guid Id { get; set; }
        public string Name { get; set; }
        public double TopLeftX { get; set; }
        public double TopLeftY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>
        /// ReadXml sets this to -1 when the attribute gives no value. The other numeric properties
        /// fall back to 0 instead.
        /// </summary>
        public int ProjectionType { get; set; }

        public double GroundRotationAngle { get; set; }
        public double OYAngle { get; set; }
        public double OYDistortion { get; set; }
        public double OverheadAngle { get; set; }
        public double OZDistortion { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the attributes of the element the reader is on, inside XmlHelper.ReadXmlTag. Every
        /// helper call that returns null is replaced with a default rather than being left as null.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            XmlHelper.ReadXmlTag(reader, () =>
            {
                // The first six attributes are read with the flag set to true and the rest with
                // false. A null Guid becomes Guid.Empty.
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true) ?? Guid.Empty;
                Name = XmlHelper.ReadStringAttribute(reader, NameAttribute, true);
                TopLeftX = XmlHelper.ReadDoubleAttribute(reader, TopLeftXAttribute, true) ?? 0;
                TopLeftY = XmlHelper.ReadDoubleAttribute(reader, TopLeftYAttribute, true) ?? 0;
                Width = XmlHelper.ReadDoubleAttribute(reader, WidthAttribute, true) ?? 0;
                Height = XmlHelper.ReadDoubleAttribute(reader, HeightAttribute, true) ?? 0;
                // The -1 default, unlike the 0 used for every other number, lets a missing
                // projection type be told apart from a zero value.
                ProjectionType = XmlHelper.ReadIntAttribute(reader, ProjectionTypeAttribute, false) ?? -1;
                // The angle and distortion values each fall back to 0 when no value is read.
                GroundRotationAngle =
                    XmlHelper.ReadDoubleAttribute(reader, GroundRotationAngleAttribute, false) ?? 0;
                OYAngle = XmlHelper.ReadDoubleAttribute(reader, OYAngleAttribute, false) ?? 0;
                OYDistortion = XmlHelper.ReadDoubleAttribute(reader, OYDistortionAttribute, false) ?? 0;
                OverheadAngle = XmlHelper.ReadDoubleAttribute(reader, OverheadAngleAttribute, false) ?? 0;
                OZDistortion = XmlHelper.ReadDoubleAttribute(reader, OZDistortionAttribute, false) ?? 0;
            }, null);
        }

        /// <summary>
        /// Emits one element named XmlTag with every property as an attribute, in the same order
        /// that ReadXml reads them.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // Guid.ToString() gives the hyphenated form, for example
                // 0f8fad5b-d9cb-469f-a165-70867728950e.
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(NameAttribute, Name);
                // With the invariant culture, 1.5 is written as "1.5" even under a locale that
                // uses a comma as the decimal mark, where it would otherwise become "1,5".
                writer.WriteAttributeString(TopLeftXAttribute, TopLeftX.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(TopLeftYAttribute, TopLeftY.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(WidthAttribute, Width.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(HeightAttribute, Height.ToString(CultureInfo.InvariantCulture));
                // This is written even when it holds -1 from a missing attribute. Reading such an
                // element and writing it again therefore adds projectionType="-1".
                writer.WriteAttributeString(ProjectionTypeAttribute,
                    ProjectionType.ToString(CultureInfo.InvariantCulture));
                // The angle and distortion attributes are written unconditionally, zeros included,
                // so each written element carries all twelve attributes.
                writer.WriteAttributeString(GroundRotationAngleAttribute,
                    GroundRotationAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OYAngleAttribute, OYAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OYDistortionAttribute,
                    OYDistortion.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OverheadAngleAttribute,
                    OverheadAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(OZDistortionAttribute,
                    OZDistortion.ToString(CultureInfo.InvariantCulture));
            });
        }

        #endregion
    }
}
