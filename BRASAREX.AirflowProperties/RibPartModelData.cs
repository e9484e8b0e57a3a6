/*
 * Carries the air temperature, gas concentration and absolute humidity of one segment of a rib and
 * stores them as optional attributes of a d element. A null value writes no attribute, and a
 * missing attribute reads back as null. RibModelData reuses one instance for all its segments,
 * refilling it before each read or write.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public class RibPartModelData : IXmlSerializable
    {
        /// <summary>
        /// Тэг информации об одном разбиении.
        /// </summary>
        public const string XmlTag = "d";

        /// <summary>
        /// Атрибут - Температура.
        /// </summary>
        public const string AirTemperatureAttribute = "at";

        /// <summary>
        /// Атрибут - Концентрация газа.
        /// </summary>
        public const string GasConcentrationAttribute = "g";

        /// <summary>
        /// Атрибут - Массовое абсолютное влагосодержание.
        /// </summary>
        public const string AbsoluteHumidityAttribute = "ah";

        /// <summary>
        /// Null means the value is absent for this segment.
        /// </summary>
        public float? AirTemperature { get; set; }
        public float? GasConcentration { get; set; }
        public float? AbsoluteHumidity { get; set; }

        

        public void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // All three properties are assigned on every read, so values from a previous element
            // are replaced, with null where an attribute is missing.
            reader.ReadXmlTag(() =>
            {
                // Values are read as double and narrowed to float.
                this.AirTemperature = (float?)reader.ReadDoubleAttribute(AirTemperatureAttribute, false);
                this.GasConcentration = (float?)reader.ReadDoubleAttribute(GasConcentrationAttribute, false);
                this.AbsoluteHumidity = (float?)reader.ReadDoubleAttribute(AbsoluteHumidityAttribute, false);
            });
        }

        /// <summary>
        /// Сохранение концентраций газов в выработке.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteXmlTag(XmlTag, () =>
            {
                if (this.AirTemperature != null)
                {
                    // The number of decimals for temperature and gas comes from the storage
                    // formatting of their units.
                    writer.WriteAttributeString(AirTemperatureAttribute, Math.Round((double)this.AirTemperature, new AirTemperatureDegreeCelsiusUnit().DefaultFormatting.DigitsAfterCommaForStorage).ToString(CultureInfo.InvariantCulture));
                }

                if (this.GasConcentration != null)
                {
                    writer.WriteAttributeString(GasConcentrationAttribute, Math.Round((double)this.GasConcentration, new GasConcentrationPercentUnit().DefaultFormatting.DigitsAfterCommaForStorage).ToString(CultureInfo.InvariantCulture));
                }

                if (this.AbsoluteHumidity != null)
                {
                    // Humidity uses a fixed five decimals; for example, 0.0123456 is written as
                    // 0.01235.
                    writer.WriteAttributeString(AbsoluteHumidityAttribute, Math.Round((double)this.AbsoluteHumidity, 5).ToString(CultureInfo.InvariantCulture));
                }
            });
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

    }
}
