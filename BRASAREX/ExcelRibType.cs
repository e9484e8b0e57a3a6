/*
 * Describes a rib type: an id, a name, a default cross-section area and maximum air velocity,
 * optional links to a cross-section type and a surface type, a display colour and an IsDefault
 * flag. The linked types are not stored; they are looked up by id through RibTypeService.Default
 * on each call. New instances take colours in turn from a fixed palette. ReadXml and WriteXml map
 * all properties to attributes of a ribType element.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Globalization;
using BRASAREX.AirflowProperties;

namespace BRASAREX
{
    public class ExcelRibType : IXmlSerializable
    {
        public const string XmlTag = "ribType";
        public const string IdField = "id";
        public const string NameField = "name";
        public const string CrossSectionAreaField = "defaultCrossSectionArea";
        public const string MaxAirVelocityField = "defaultMaxAirVelocity";
        public const string CrossSectionTypeIdField = "crossSectionTypeId";
        public const string SurfaceTypeIdField = "surfaceTypeId";
        public const string ColorField = "color";
        public const string IsDefaultField = "isDefault";

        private double _crossSectionArea;
        private string _name;
        private double? _defaultMaxAirVelocity;
        
        public ExcelRibType()
        {
            Id = Guid.NewGuid();
            Name = String.Empty;
            CrossSectionArea = 10;
            MaxAirVelocity = 15;
            Color = DefaultColor();
        }

        public Guid Id { get; set; }

        public string Name
        {
            get { return _name ?? string.Empty; }
            set { _name = value; }
        }

        public Guid? CrossSectionTypeId { get; set; }
        /// <summary>
        /// Returns null when no id is set; otherwise returns whatever
        /// RibTypeService.Default.FindCrossSectionType gives for that id.
        /// </summary>
        public CrossSectionType CrossSectionType()
        {
            if (!CrossSectionTypeId.HasValue)
                return null;

            return RibTypeService.Default.FindCrossSectionType(CrossSectionTypeId.Value);
        }

        public Guid? SurfaceTypeId { get; set; }
        public SurfaceType SurfaceType()
        {
            if (!SurfaceTypeId.HasValue)
                return null;

            return RibTypeService.Default.FindSurfaceType(SurfaceTypeId.Value);
        }

        /// <summary>
        /// Negative stored areas read as 0.1, while 0 itself is returned unchanged.
        /// </summary>
        public double CrossSectionArea
        {
            get { return _crossSectionArea < 0 ? 0.1 : _crossSectionArea; }
            set { _crossSectionArea = value; }
        }

        public double? MaxAirVelocity
        {
            get { return _defaultMaxAirVelocity; }
            // Non-null values below 0.1 are raised to 0.1; null is kept and means no velocity is
            // set.
            set 
            {
                if (value.HasValue && value.Value < 0.1) 
                    value = 0.1;
                _defaultMaxAirVelocity = value; 
            }
        }

        public Color Color { get; set; }
        public bool IsDefault { get; set; }

        private static readonly Color[] _defaultColors =
        {
            Colors.LightBlue, Colors.LightGreen, Colors.Red, Colors.LightYellow,
            Colors.Magenta, Colors.Olive, Colors.LightGray
        };
        /// <summary>
        /// Static, so the palette index is shared by all instances and advances with each one
        /// constructed, including instances that ReadXml is about to overwrite.
        /// </summary>
        private static int _currentColorIndex = 0;

        /// <summary>
        /// Cycles through the seven colours by index modulo the palette length; the eighth instance
        /// created gets index 7 % 7 = 0 and so LightBlue again.
        /// </summary>
        private Color DefaultColor()
        {
            var color = _defaultColors[_currentColorIndex%_defaultColors.Length];
            _currentColorIndex++;
            return color;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // A missing id reads as Guid.Empty rather than keeping the constructor's Guid, and
                // a missing area reads as 0.
                Id = XmlHelper.ReadGuidAttribute(reader, IdField, true).GetValueOrDefault();
                Name = XmlHelper.ReadStringAttribute(reader, NameField, true);
                CrossSectionTypeId = XmlHelper.ReadGuidAttribute(reader, CrossSectionTypeIdField, false);
                SurfaceTypeId = XmlHelper.ReadGuidAttribute(reader, SurfaceTypeIdField, false);
                CrossSectionArea = XmlHelper.ReadDoubleAttribute(reader, CrossSectionAreaField, true).GetValueOrDefault();
                // A missing velocity becomes null, and a missing colour reads as 0 instead of
                // keeping the palette colour.
                MaxAirVelocity = XmlHelper.ReadDoubleAttribute(reader, MaxAirVelocityField, false);
                Color = XmlHelper.ReadIntAttribute(reader, ColorField, false).GetValueOrDefault(0).FromArgb();
                IsDefault = XmlHelper.ReadBoolAttribute(reader, IsDefaultField, false).GetValueOrDefault(false);
            }, null);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdField, Id.ToString());
                writer.WriteAttributeString(NameField, Name);
                if(CrossSectionTypeId != null)
                    writer.WriteAttributeString(CrossSectionTypeIdField, CrossSectionTypeId.Value.ToString());
                if(SurfaceTypeId != null)
                    writer.WriteAttributeString(SurfaceTypeIdField, SurfaceTypeId.Value.ToString());
                writer.WriteAttributeString(CrossSectionAreaField, CrossSectionArea.ToString(CultureInfo.InvariantCulture));
                if(MaxAirVelocity.HasValue)
                    writer.WriteAttributeString(MaxAirVelocityField, MaxAirVelocity.Value.ToString(CultureInfo.InvariantCulture));
                // The colour is stored as its ARGB integer so ReadXml can rebuild it from the same
                // number; IsDefault is written with bool.ToString.
                writer.WriteAttributeString(ColorField, Color.ToArgb().ToString());
                writer.WriteAttributeString(IsDefaultField, IsDefault.ToString());
            });
        }
    }
}
