/*
 * Defines a fan template: an id, a name, a diameter, a speed range and a set of characteristic
 * curves kept by curve Id. New templates take their diameter and maximum speed from
 * AirOptions.Default and a name chosen by IoC.LanguageIsEnglish. The getters keep the figures
 * usable by flooring the diameter and ordering the speed range. ReadXml and WriteXml map the
 * template to a ventilatorTemplate element, with its curves nested under characteristics.
 */
using System;
using System.Collections.Generic;
using BRASAREX.AirflowProperties;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class ExcelFanTemplate : IXmlSerializable
    {
        public const double MinDiameter = 0.1; 

        public const string XmlTag = "ventilatorTemplate";
        public const string IdAttribute = "id";
        public const string NameAttribute = "name";
        public const string DiameterAttribute = "diameter";
        public const string MinSpeedAttribute = "minSpeed";
        public const string MaxSpeedAttribute = "maxSpeed";

        public const string CurvesTag = "characteristics";

        public ExcelFanTemplate()
        {
            Id = Guid.NewGuid();
            Name = IoC.LanguageIsEnglish ? "New Fan" : "Вентилятор";
            MinSpeed = 0;
            MaxSpeed = AirOptions.Default.DefaultFanMaxSpeed;
            Diameter = AirOptions.Default.DefaultFanDiameter;
        }


        public Guid Id { get; set; }
        public string Name
        {
            get { return _name ?? string.Empty; }
            set { _name = value; }
        }

        /// <summary>
        /// Stored values under MinDiameter, including 0 and negatives, read as 0.1.
        /// </summary>
        public double Diameter
        {
            get
            {
                if (_diameter < MinDiameter) return MinDiameter;
                return _diameter;
            }
            set { _diameter = value; }
        }

        /// <summary>
        /// Each speed getter clamps against the other's stored value and then to zero. A stored min
        /// of 900 with a max of 600 reads as MinSpeed 600 and MaxSpeed 900, and a stored min of -5
        /// reads as 0.
        /// </summary>
        public double MinSpeed
        {
            get
            {
                double val = _minSpeed;
                if(val > _maxSpeed) val = _maxSpeed;
                if(val < 0) val = 0;
                return val;
            }
            set { _minSpeed = value; }
        }

        public double MaxSpeed
        {
            get
            {
                double val = _maxSpeed;
                if(val < _minSpeed) val = _minSpeed;
                if (val < 0) val = 0;
                return val;
            } 
            set { _maxSpeed = value; }
        }

        public IEnumerable<FanCurve> Curves
        {
            get { return _curves.Values; }
        }

        public FanCurve Curve(Guid curveId)
        {
            if (_curves.ContainsKey(curveId)) return _curves[curveId];

            return null;
        }

        /// <summary>
        /// Returns the argument even when a curve with the same Id was already present; in that
        /// case the dictionary keeps the earlier curve, not the returned instance.
        /// </summary>
        public FanCurve AddCurve(FanCurve curve)
        {
            if (curve == null) throw new ArgumentNullException("curve");

            if (_curves.ContainsKey(curve.Id) == false)
                _curves.Add(curve.Id, curve);

            return curve;
        }

        public void RemoveCurve(Guid curveId)
        {
            if (_curves.ContainsKey(curveId))
                _curves.Remove(curveId);
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");

            // Curves are cleared before reading, so the template ends up holding only the curves
            // found in the element.
            _curves.Clear();

            XmlHelper.ReadXmlTag(reader, () =>
            {
                Guid? guid = XmlHelper.ReadGuidAttribute(reader, IdAttribute, false);
                // A missing id keeps the constructor's Guid.
                Id = guid.HasValue ? guid.Value : Id;
                Name = XmlHelper.ReadStringAttribute(reader, NameAttribute, true);
                // A missing diameter falls back to MinDiameter, and missing speeds fall back to 0.
                Diameter = XmlHelper.ReadDoubleAttribute(reader, DiameterAttribute, true).GetValueOrDefault(MinDiameter);
                MinSpeed = XmlHelper.ReadDoubleAttribute(reader, MinSpeedAttribute, false).GetValueOrDefault(0);
                MaxSpeed = XmlHelper.ReadDoubleAttribute(reader, MaxSpeedAttribute, true).GetValueOrDefault(0);
            },
            () =>
            {
                if (reader.LocalName == CurvesTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // FanCurve.ReadXml must move the reader past each characteristic element
                        // for this loop to reach the end of the list.
                        while (reader.LocalName == "characteristic")
                        {
                            FanCurve curve = new FanCurve();
                            curve.ReadXml(reader);
                            AddCurve(curve);
                        }
                    });
                }
            });
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, ExcelFanTemplate.XmlTag, () =>
            {
                writer.WriteAttributeString(ExcelFanTemplate.IdAttribute, Id.ToString());
                writer.WriteAttributeString(ExcelFanTemplate.NameAttribute, Name);
                // Writes getter values, so the clamped diameter and speeds are what get saved.
                writer.WriteAttributeString(ExcelFanTemplate.DiameterAttribute, Diameter.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ExcelFanTemplate.MinSpeedAttribute, MinSpeed.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ExcelFanTemplate.MaxSpeedAttribute, MaxSpeed.ToString(CultureInfo.InvariantCulture));
                // The characteristics element is omitted when the template has no curves.
                if (_curves.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, CurvesTag, () =>
                    {
                        foreach (FanCurve curve in _curves.Values)
                        {
                            curve.WriteXml(writer);
                        }
                    });
                }
            });
        }

        private double _diameter;
        private double _minSpeed;
        private double _maxSpeed;
        private string _name;

        private readonly Dictionary<Guid, FanCurve> _curves = new Dictionary<Guid, FanCurve>();
    }
}
