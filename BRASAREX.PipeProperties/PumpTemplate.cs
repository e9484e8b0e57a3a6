/*
 * Describes a pump by a speed range and three flow and pressure points, and round-trips them as
 * attributes of one XML element. Every numeric setter silently ignores negative values, and the
 * speed getters reorder the two stored speeds so MinSpeed never exceeds MaxSpeed. The three points
 * feed PressureCurve and the MinQ and MaxQ bounds. WriteXml writes through the getters, so saved
 * speeds are the reordered pair.
 */
using System;
using System.Linq;
using System.Xml;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;

namespace BRASAREX.PipeProperties
{
    public class PumpTemplate : IXmlSerializable
    {
        public const string XmlTag = "pumpTemplate";
        public const string IdField = "id";
        public const string DisplayNameField = "name";
        public const string MinSpeedField = "minSpeed";
        public const string MaxSpeedField = "maxSpeed";
        public const string Q1Field = "q1";
        public const string Q2Field = "q2";
        public const string Q3Field = "q3";
        public const string Pressure1Field = "p1";
        public const string Pressure2Field = "p2";
        public const string Pressure3Field = "p3";

        public Guid Id { get; set; } = Guid.NewGuid();
        public string DisplayName { get; set; } = "";
        private double _minSpeed;
        /// <summary>
        /// With these defaults a fresh template has the speed range 0 to 200.
        /// </summary>
        private double _maxSpeed = 200;
        private double _q1;
        private double _q2;
        private double _q3;
        private double _pressure1;
        private double _pressure2;
        private double _pressure3;

        public double MaxSpeed
        {
            // Returns the larger stored speed, so a swapped pair such as min 300 and max 200 still
            // reads back as MaxSpeed 300 and MinSpeed 200.
            get => _minSpeed > _maxSpeed ? _minSpeed : _maxSpeed;
            // Negative input is dropped without error and leaves the previous value in place; the
            // same rule holds for every numeric setter below.
            set { if (value < 0) return; _maxSpeed = value; }
        }

        public double MinSpeed
        {
            get => _maxSpeed < _minSpeed ? _maxSpeed : _minSpeed;
            set { if (value < 0) return; _minSpeed = value; }
        }

        public double Q1
        {
            get => _q1;
            set { if (value < 0) return; _q1 = value; }
        }
        public double Q2
        {
            get => _q2;
            set { if (value < 0) return; _q2 = value; }
        }
        public double Q3
        {
            get => _q3;
            set { if (value < 0) return; _q3 = value; }
        }

        /// <summary>
        /// These give the smallest and largest of the three flow values in any order; for example,
        /// Q values 5, 2 and 8 give MinQ 2 and MaxQ 8.
        /// </summary>
        public double MinQ { get => Math.Min(Math.Min(_q1, _q2), _q3); }
        public double MaxQ { get => Math.Max(Math.Max(_q1, _q2), _q3); }

        public double Pressure1
        {
            get => _pressure1;
            set { if (value < 0) return; _pressure1 = value; }
        }
        public double Pressure2
        {
            get => _pressure2;
            set { if (value < 0) return; _pressure2 = value; }
        }
        public double Pressure3
        {
            get => _pressure3;
            set { if (value < 0) return; _pressure3 = value; }
        }

        public ParabollaFunction PressureCurve()
        {
            // Passes the three point pairs in order, each flow followed by its pressure, and
            // builds a new function object on every call.
            return new ParabollaFunction(_q1, _pressure1, _q2, _pressure2, _q3, _pressure3);
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            XmlHelper.ReadXmlTag(reader, attributes: () =>
            {
                // Where the helper returns null, the value falls back through ?? to Guid.Empty or
                // 0. Numbers still pass through the setters, so a negative one leaves the field
                // unchanged: on a fresh template, maxSpeed="-5" keeps MaxSpeed at 200.
                Id = XmlHelper.ReadGuidAttribute(reader, IdField, isRequired: true) ?? Guid.Empty;
                DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameField) ?? "";
                MinSpeed = XmlHelper.ReadDoubleAttribute(reader, MinSpeedField, isRequired: true) ?? 0;
                MaxSpeed = XmlHelper.ReadDoubleAttribute(reader, MaxSpeedField, isRequired: true) ?? 0;
                Q1 = XmlHelper.ReadDoubleAttribute(reader, Q1Field, isRequired: true) ?? 0;
                Q2 = XmlHelper.ReadDoubleAttribute(reader, Q2Field, isRequired: true) ?? 0;
                Q3 = XmlHelper.ReadDoubleAttribute(reader, Q3Field, isRequired: true) ?? 0;
                Pressure1 = XmlHelper.ReadDoubleAttribute(reader, Pressure1Field, isRequired: true) ?? 0;
                Pressure2 = XmlHelper.ReadDoubleAttribute(reader, Pressure2Field, isRequired: true) ?? 0;
                Pressure3 = XmlHelper.ReadDoubleAttribute(reader, Pressure3Field, isRequired: true) ?? 0;

            });
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            XmlHelper.WriteXmlTag(writer, XmlTag, action: () =>
            {
                writer.WriteAttributeString(IdField, Id.ToString());
                writer.WriteAttributeString(DisplayNameField, DisplayName);
                // Numbers are written with the invariant culture, so the decimal separator does
                // not depend on the machine's locale.
                writer.WriteAttributeString(MinSpeedField, MinSpeed.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(MaxSpeedField, MaxSpeed.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Q1Field, Q1.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Q2Field, Q2.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Q3Field, Q3.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Pressure1Field, Pressure1.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Pressure2Field, Pressure2.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(Pressure3Field, Pressure3.ToString(CultureInfo.InvariantCulture));
            });
        }

        public XmlSchema GetSchema()
        {
            // Returns null, as IXmlSerializable expects when no schema is supplied.
            return null;
        }
    }
}
