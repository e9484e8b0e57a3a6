/*
 * Holds one sample point of air temperature and relative humidity, and reads and writes it as a
 * single XML element with short attribute names; humidity is kept between 0 and 100.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public class VariationPeriod : IXmlSerializable
    {
        #region Public constants

        public const string XmlNode = "period";
        public const string AirTemperatureAttribute = "at";
        public const string AirRelativeHumidityAttribute = "rh";

        #endregion

        #region Private variables

        /// <summary>
        /// Backs the humidity property so that out-of-range values can be refused.
        /// </summary>
        private double _airRelativeHumidity;

        #endregion

        /// <summary>
        /// Defaults of 20 and 75 apply until the values are set or read from XML.
        /// </summary>
        public VariationPeriod()
        {
            // sensible defaults
            AirTemperature = 20;
            AirRelativeHumidity = 75;
        }

        #region Public Properties

        public double AirTemperature { get; set; }

        public double AirRelativeHumidity
        {
            get
            {
                return _airRelativeHumidity;
            }

            set
            {
                // Values below 0 or above 100 are ignored and the previous value is kept, so
                // setting 120 after 75 still leaves 75.
                if (value < 0)
                {
                    return;
                }

                if (value > 100)
                {
                    return;
                }

                _airRelativeHumidity = value;
            }
        }

        #endregion

        #region IXmlSerializable Members

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // A missing attribute yields 0 for either value; for humidity, 0 is in range and
                // replaces the current value.
                AirTemperature = XmlHelper.ReadDoubleAttribute(reader, AirTemperatureAttribute, true) ?? 0.0;
                AirRelativeHumidity = XmlHelper.ReadDoubleAttribute(reader, AirRelativeHumidityAttribute, true) ?? 0.0;
            }, null);
        }

        public void WriteXml(XmlWriter writer)
        {
            if (writer is null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            XmlHelper.WriteXmlTag(writer, XmlNode, () =>
            {
                // Invariant culture keeps the decimal point the same whatever the machine's
                // locale.
                writer.WriteAttributeString(AirTemperatureAttribute, AirTemperature.ToString(System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteAttributeString(AirRelativeHumidityAttribute, AirRelativeHumidity.ToString(System.Globalization.CultureInfo.InvariantCulture));
            });
        }

        /// <summary>
        /// Returns null
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
