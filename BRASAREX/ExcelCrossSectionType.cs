/*
 * Describes a kind of airway cross-section: an id, a name, an optional range of allowed areas, and
 * a ratio of perimeter to the square root of area from which CalculatePerimeter derives a
 * perimeter. The getters normalise stored values, swapping an inverted area range and raising the
 * ratio to the circular minimum, so callers and WriteXml both see consistent figures. ReadXml and
 * WriteXml map the properties to attributes of a crossSectionType element.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using BRASAREX.WelmeRen.Common;
using Ninject;
using BRASAREX.AirflowProperties;

namespace BRASAREX
{
    public class ExcelCrossSectionType : IXmlSerializable
    {
        public ExcelCrossSectionType()
        {
            Id = Guid.NewGuid();
            Name = String.Empty;
        }

        public Guid Id { get; set; }

        public string Name
        {
            get { return _name ?? string.Empty; }
            set { _name = value; }
        }

        public const double DefaultCrossArea = 10; //м2
        
        /// <summary>
        /// When both bounds are set and inverted, MinCrossArea and MaxCrossArea return each other's
        /// stored value, so a stored min of 6 and max of 2 read as Min 2 and Max 6. The setters
        /// ignore negative values but accept null, which clears the bound.
        /// </summary>
        public double? MinCrossArea
        {
            get
            {
                if (_minCrossArea > _maxCrossArea && _minCrossArea.HasValue && _maxCrossArea.HasValue)
                    return _maxCrossArea;

                return _minCrossArea;
            } 
            set
            {
                if (value < 0) return;
                _minCrossArea = value;
            }
        }

        public double? MaxCrossArea
        {
            get
            {
                if (_maxCrossArea < _minCrossArea && _maxCrossArea.HasValue && _minCrossArea.HasValue)
                    return _minCrossArea;

                return _maxCrossArea;
            } 
            set
            {
                if (value < 0) return;
                _maxCrossArea = value;
            }
        }

        /// <summary>
        /// Stored values below MinPerimeterToAreaRatio read as that minimum, so a ratio of 0
        /// becomes 3.545.
        /// </summary>
        public double PerimeterToAreaRatio
        {
            get { return _perimeterToAreaRatio < MinPerimeterToAreaRatio ? MinPerimeterToAreaRatio : _perimeterToAreaRatio; }
            set { _perimeterToAreaRatio = value; }
        }

        #region IXmlSerializable implementation 
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public const string XmlTag = "crossSectionType";
        public const string IdAttribute = "id";
        public const string NameAttribute = "name";
        public const string PerimeterToAreaRatioAttribute = "perimeterToAreaRatio";
        public const string MinCrossAreaAttribute = "minArea";
        public const string MaxCrossAreaAttribute = "maxArea";

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            XmlHelper.ReadXmlTag(reader, () =>
            {
                Guid? guid = XmlHelper.ReadGuidAttribute(reader, IdAttribute, false);
                // A missing id keeps the Guid generated by the constructor.
                Id = guid.HasValue ? guid.Value : Id;
                Name = XmlHelper.ReadStringAttribute(reader, NameAttribute, false);
                // A missing ratio gives 0, which the getter then raises to
                // MinPerimeterToAreaRatio.
                PerimeterToAreaRatio = XmlHelper.ReadDoubleAttribute(reader, PerimeterToAreaRatioAttribute, true).GetValueOrDefault();
                MinCrossArea = XmlHelper.ReadDoubleAttribute(reader, MinCrossAreaAttribute, false);
                MaxCrossArea = XmlHelper.ReadDoubleAttribute(reader, MaxCrossAreaAttribute, false);
            }, null);
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                if (!string.IsNullOrEmpty(Name))
                    writer.WriteAttributeString(NameAttribute, Name);
                // Writes the normalised getter values, so a saved inverted range or an undersized
                // ratio comes back corrected on the next read.
                writer.WriteAttributeString(PerimeterToAreaRatioAttribute, PerimeterToAreaRatio.ToString(CultureInfo.InvariantCulture));
                if (MinCrossArea.HasValue)
                    writer.WriteAttributeString(MinCrossAreaAttribute, MinCrossArea.Value.ToString(CultureInfo.InvariantCulture));
                if (MaxCrossArea.HasValue)
                    writer.WriteAttributeString(MaxCrossAreaAttribute, MaxCrossArea.Value.ToString(CultureInfo.InvariantCulture));
            });
        }
        #endregion

        /// <summary>
        /// Returns the midpoint when both bounds exist, so 4 and 8 give 6. A single bound is
        /// returned as it is, and the result is null when the type has no bounds.
        /// </summary>
        public double? FindDefaultCrossArea()
        {
            if (MinCrossArea.HasValue && MaxCrossArea.HasValue)
                return (MinCrossArea.Value + MaxCrossArea.Value) / 2;
            if (MinCrossArea.HasValue)
                return MinCrossArea.Value;
            if (MaxCrossArea.HasValue)
                return MaxCrossArea.Value;
            
            return default(double?);
        }

        /// <summary>
        /// Bounds are inclusive. With no bounds, any non-negative area is valid; with only one
        /// bound, that bound alone decides, so with just MaxCrossArea set a negative area passes.
        /// </summary>
        public bool CrossAreaIsValid(double crossArea)
        {
            if (MinCrossArea.HasValue && MaxCrossArea.HasValue)
                return MinCrossArea.Value <= crossArea && crossArea <= MaxCrossArea.Value;
            if (MinCrossArea.HasValue)
                return MinCrossArea.Value <= crossArea;
            if (MaxCrossArea.HasValue)
                return crossArea <= MaxCrossArea.Value;

            return crossArea >= 0;
        }

        /// <summary>
        /// 2√π, about 3.545, is the perimeter over the square root of area for a circle. A circle
        /// has the least perimeter for a given area, so no real section can fall below this ratio.
        /// </summary>
        public static readonly double MinPerimeterToAreaRatio = Math.Round(2 * Math.Sqrt(Math.PI), 3);
        
        /// <summary>
        /// Perimeter is √area × ratio, rounded to two decimals away from zero; area 4 with ratio 4
        /// (a square) gives 8. A negative area or ratio gives 0.
        /// </summary>
        public static double CalculatePerimeter(double crossArea, double perimeterToAreaRatio)
        {
            if (crossArea < 0) return 0;
            if (perimeterToAreaRatio < 0) return 0;
            return Math.Round(Math.Sqrt(crossArea) * perimeterToAreaRatio, 2, MidpointRounding.AwayFromZero);
        }

        public double CalculatePerimeter(double crossArea)
        {
            return CalculatePerimeter(crossArea, PerimeterToAreaRatio);
        }

        private double _perimeterToAreaRatio;
        private string _name;
        private double? _minCrossArea;
        private double? _maxCrossArea;
    }
}
