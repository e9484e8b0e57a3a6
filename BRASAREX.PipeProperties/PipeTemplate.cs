/*
 * Holds a named pipe specification (outer diameter, wall thickness, optional maximum water
 * velocity, display colour and a default flag) and reads and writes it as the attributes of one
 * XML element. The diameter, wall thickness and velocity setters drop non-positive input without
 * error and keep the previous value. Each new instance takes the next colour from a static
 * palette, cycling through it. WriteXml emits the same attribute names that ReadXml reads, and
 * leaves out the velocity attribute when it has no value.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeProperties
{
    public class PipeTemplate : IXmlSerializable
    {
        public const string XmlTag = "pipeTemplate";

        public const string IdField = "id";
        public const string NameField = "name";
        public const string DiameterField = "diameter";
        public const string WallThicknessField = "wallThickness";
        public const string MaxVelocityField = "maxVelocity";
        public const string ColorField = "color";
        public const string IsDefaultField = "isDefault";

        /// <summary>
        /// Palette shared by every instance; with seven colours, the eighth template created gets
        /// LightBlue again (index 7 % 7 = 0).
        /// </summary>
        private static readonly Color[] _defaultColors = new[]
            {
                Colors.LightBlue, Colors.LightGreen, Colors.Red, Colors.LightYellow, Colors.Magenta, Colors.Olive, Colors.LightGray
            };
        /// <summary>
        /// Static and never reset, so the palette position depends on how many templates were
        /// created before, including ones later filled by ReadXml.
        /// </summary>
        private static int _currentColorIndex = 0;

        /// <summary>
        /// A fresh Guid per instance; ReadXml replaces it with the stored id, or Guid.Empty when
        /// the helper yields null.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        private string _displayName = "";

        public string DisplayName
        {
            // A null stored name reads back as an empty string, so callers and WriteXml always get
            // a non-null string.
            get { return (_displayName ?? ""); }
            set { _displayName = value; }
        }

        private double _diameter = 0.1d;

        public double Diameter
        {
            get { return _diameter; }
            set
            {
                // Zero or negative input is ignored instead of throwing, so a value read as 0
                // keeps the 0.1 m default.
                if (value <= 0) return;
                _diameter = value;
            }
        }

        private double _wallThickness = 0.002d;

        //толщина в SI (m)
        public double WallThickness
        {
            get { return _wallThickness; }
            set
            {
                if (value <= 0) return;
                _wallThickness = value;
            }
        }

        private double? _maxVelocity = 4d;

        public double? MaxVelocity
        {
            get { return _maxVelocity; }
            set
            {
                // A null value passes this check, because a lifted comparison with null is false,
                // and clears the limit; zero or negative values are ignored.
                if (value <= 0) return;
                _maxVelocity = value;
            }
        }

        /// <summary>
        /// The initializer runs for every instance, so the palette advances even when ReadXml
        /// overwrites the colour afterwards.
        /// </summary>
        public Color Color { get; set; } = DefaultColor();

        public bool IsDefault { get; set; }

        private static Color DefaultColor()
        {
            var result = _defaultColors[_currentColorIndex%_defaultColors.Length];
            _currentColorIndex ++;
            return result;
        }

        #region XML

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            XmlHelper.ReadXmlTag(reader, delegate
            {
                Id = XmlHelper.ReadGuidAttribute(reader, IdField, true).GetValueOrDefault();
                DisplayName = XmlHelper.ReadStringAttribute(reader, NameField, true);
                // A null read becomes 0 through GetValueOrDefault, which the setter rejects, so
                // the current diameter stays.
                Diameter = XmlHelper.ReadDoubleAttribute(reader, DiameterField, true).GetValueOrDefault();
                WallThickness = XmlHelper.ReadDoubleAttribute(reader, WallThicknessField, true).GetValueOrDefault();
                // Read as optional and assigned unwrapped, so a null result clears MaxVelocity
                // through the setter's null path.
                MaxVelocity = XmlHelper.ReadDoubleAttribute(reader, MaxVelocityField, false);
                Color = XmlHelper.ReadIntAttribute(reader, ColorField, true).GetValueOrDefault().FromArgb();
                IsDefault = XmlHelper.ReadBoolAttribute(reader, IsDefaultField, false).GetValueOrDefault();
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, XmlTag, delegate
            {
                writer.WriteAttributeString(IdField, Id.ToString());
                writer.WriteAttributeString(NameField, DisplayName);
                // Numbers are written with the invariant culture so the file parses the same on
                // any locale.
                writer.WriteAttributeString(DiameterField, Diameter.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(WallThicknessField, WallThickness.ToString(CultureInfo.InvariantCulture));
                if (MaxVelocity.HasValue) writer.WriteAttributeString(MaxVelocityField, MaxVelocity.Value.ToString(CultureInfo.InvariantCulture));

                writer.WriteAttributeString(ColorField, Color.ToArgb().ToString(CultureInfo.InvariantCulture));
                // bool.ToString writes "True" or "False".
                writer.WriteAttributeString(IsDefaultField, IsDefault.ToString());
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }


        #endregion
    }
}
