/*
 * Abstract base for the XML-mapped CAD schema objects. Subclasses supply ReadXml and WriteXml and
 * share a number parser that accepts both comma and dot decimals.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    internal abstract class CadObject : IXmlSerializable
    {
        #region Xml serialization

        public abstract void ReadXml(XmlReader reader);
        public abstract void WriteXml(XmlWriter writer);

        protected double ParseDouble(XmlReader reader)
        {
            // Commas become dots before invariant parsing, so "12,5" and "12.5" both give 12.5,
            // while "1,234.5" becomes "1.234.5" and throws a FormatException. Reading the content
            // also moves the reader past the element's end tag.
            return double.Parse(reader.ReadElementContentAsString().Replace(',', '.'), CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
