/*
 * Holds the air parameters of one ventilation scheme (temperature, flow, duration, heat emission
 * factor and the two node pressures) and stores them as attributes of a single XML element. Each
 * numeric setter checks its range and silently drops any value outside it, so the field keeps its
 * previous value, which starts as the matching Default constant. ReadXml assigns through these
 * same setters, so out-of-range values in a file are discarded rather than stored. WriteXml writes
 * every property back under the same attribute-name constants that ReadXml reads.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASAREX.AirflowProperties
{
    public class RockVentilationScheme : IXmlSerializable
    {
        /// <summary>
        /// Element name used by WriteXml. The attribute names below are shared by reading and
        /// writing, so renaming one changes the file format in both directions.
        /// </summary>
        public const string XmlTag = "ventScheme";

        public const string IdAttribute = "id";
        public const string DisplayNameAttribute = "name";
        public const string OrderIndexAttribute = "index";
        public const string AirTemperatureAttribute = "airT";
        public const string AirQAttribute = "airQ";
        public const string DurationInDaysAttribute = "duration";
        public const string HeatEmissionFactorIsUserDefinedAttribute = "aFactorIsUserDefined";
        public const string UserDefinedHeatEmissionFactorAttribute = "userDefinedAFactor";
        public const string FromNodeAirPressureAttribute = "fromNodeP";
        public const string ToNodeAirPressureAttribute = "toNodeP";

        public const double DefaultAirTemperature = 15;
        public const double MaxAirTemperature = 200;
        public const double MinAirTemperature = -200;
        public const double DefaultAirQ = 20;
        public const double MaxAirQ = 5000;
        public const double DefaultDurationInDays = 30;
        /// <summary>
        /// 365 * 100 = 36500 days, the inclusive upper bound for DurationInDays.
        /// </summary>
        public const double MaxDurationInDays = 365 * 100;
        public const double DefaultUserDefinedHeatEmissionFactor = 5;
        public const double MaxUserDefinedHeatEmissionFactor = 1000;
        public const double DefaultAirPressure = 101325;
        public const double MaxAirPressure = 1000000;

        /// <summary>
        /// Null is allowed here because the DisplayName getter turns it into an empty string.
        /// </summary>
        private string _displayName;
        private double _airTemperature = DefaultAirTemperature;
        private double _airQ = DefaultAirQ;
        private double _durationInDays = DefaultDurationInDays;
        private double _userDefinedHeatEmissionFactor = DefaultUserDefinedHeatEmissionFactor;
        private double _fromNodeAirPressure = DefaultAirPressure;
        private double _toNodeAirPressure = DefaultAirPressure;

        public RockVentilationScheme()
        {
            // Every new scheme gets a fresh Id, which ReadXml later overwrites.
            this.Id = Guid.NewGuid();
            // Goes through the range-checked setter: if the shared default lies outside 0..1000,
            // it is dropped and the factor stays at DefaultUserDefinedHeatEmissionFactor (5).
            this.UserDefinedHeatEmissionFactor = HeatOptions.Default.DefaultHeatTransferFactor;
        }

        public Guid Id { get; set; }

        public string DisplayName
        {
            get { return _displayName ?? ""; }
            set { _displayName = value; }
        }

        public double OrderIndex { get; set; }

        public double AirTemperature
        {
            get { return _airTemperature; }
            set
            {
                // Out-of-range values are ignored instead of throwing, so the caller gets no
                // signal. For example, setting 250 leaves the previous temperature in place. The
                // bounds are inclusive, so exactly 200 or -200 is stored.
                if (value > MaxAirTemperature) return;
                if (value < MinAirTemperature) return;

                _airTemperature = value;
            }
        }

        public double AirQ
        {
            get { return _airQ; }
            set
            {
                // Only the magnitude is checked, so a negative flow is valid: -300 is stored,
                // while 5001 or -5001 is ignored.
                if (Math.Abs(value) > MaxAirQ) return;

                _airQ = value;
            }
        }

        public double DurationInDays
        {
            get { return _durationInDays; }
            set
            {
                // Zero and negative durations are rejected, so DurationInDays always stays
                // positive.
                if (value <= 0) return;
                if (value > MaxDurationInDays) return;

                _durationInDays = value;
            }
        }

        public double UserDefinedHeatEmissionFactor
        {
            get { return _userDefinedHeatEmissionFactor; }
            set
            {
                // Zero is accepted, so the valid range is 0..1000 inclusive.
                if (value < 0) return;
                if (value > MaxUserDefinedHeatEmissionFactor) return;

                _userDefinedHeatEmissionFactor = value;
            }
        }

        public double FromNodeAirPressure
        {
            get { return _fromNodeAirPressure; }
            set
            {
                // Both pressures accept 0..1000000 inclusive, and zero is allowed.
                if (value < 0) return;
                if (value > MaxAirPressure) return;

                _fromNodeAirPressure = value;
            }
        }

        public double ToNodeAirPressure
        {
            get { return _toNodeAirPressure; }
            set
            {
                if (value < 0) return;
                if (value > MaxAirPressure) return;

                _toNodeAirPressure = value;
            }
        }

        public void ReadXml(XmlReader reader)
        {
	        if (reader == null)
	        {
		        throw new ArgumentNullException(nameof(reader));
	        }

	        // A missing attribute becomes 0 and still passes through its setter. Zero is stored
	        // for temperature, flow, heat factor and the pressures, but DurationInDays rejects it,
	        // so a fresh instance keeps its 30 days.
	        reader.ReadXmlTag(() =>
            {
                // A missing id yields Guid.Empty, which replaces the Guid generated in the
                // constructor.
                Id = reader.ReadGuidAttribute(IdAttribute, true) ?? Guid.Empty;
                DisplayName = reader.ReadStringAttribute(DisplayNameAttribute, false);
                OrderIndex = reader.ReadDoubleAttribute(OrderIndexAttribute, true) ?? 0;
                AirTemperature = reader.ReadDoubleAttribute(AirTemperatureAttribute, true) ?? 0;
                AirQ = reader.ReadDoubleAttribute(AirQAttribute, true) ?? 0;
                DurationInDays = reader.ReadDoubleAttribute(DurationInDaysAttribute, true) ?? 0;
                UserDefinedHeatEmissionFactor = reader.ReadDoubleAttribute(UserDefinedHeatEmissionFactorAttribute, true) ?? 0;
                FromNodeAirPressure = reader.ReadDoubleAttribute(FromNodeAirPressureAttribute, true) ?? 0;
                ToNodeAirPressure = reader.ReadDoubleAttribute(ToNodeAirPressureAttribute, true) ?? 0;
            }, null);
        }

        public void WriteXml(XmlWriter writer)
        {
	        if (writer == null)
	        {
		        throw new ArgumentNullException(nameof(writer));
	        }

	        writer.WriteXmlTag(XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, this.Id.ToString());
                writer.WriteAttributeString(DisplayNameAttribute, this.DisplayName);
                // Invariant culture keeps the decimal separator independent of the machine's
                // locale.
                writer.WriteAttributeString(OrderIndexAttribute, this.OrderIndex.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(AirTemperatureAttribute, this.AirTemperature.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(AirQAttribute, this.AirQ.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(DurationInDaysAttribute, this.DurationInDays.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(UserDefinedHeatEmissionFactorAttribute, this.UserDefinedHeatEmissionFactor.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(FromNodeAirPressureAttribute, this.FromNodeAirPressure.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ToNodeAirPressureAttribute, this.ToNodeAirPressure.ToString(CultureInfo.InvariantCulture));
            });
        }

        public XmlSchema GetSchema()
        {
            // No schema is supplied; IXmlSerializable allows null here.
            return null;
        }
    }
}
