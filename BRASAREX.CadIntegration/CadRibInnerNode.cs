/*
 * Models one intermediate vertex of an arc as X, Y and Z coordinates, mapped to and from a Vertex
 * XML element. A vertex has no ID, so the arc that owns it tells vertices apart only by object
 * reference.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Inner nodes are the ones that create complex form in circulation ribs and are stored in "Vertices" tag
    /// </summary>
    internal class CadRibInnerNode : CadObject
    {
        #region Constants

        public const string MainXmlTag = "Vertex";
        public const string XXmlTag = "X";
        public const string YXmlTag = "Y";
        public const string ZXmlTag = "Z";

        #endregion
        #region Main properties

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        #endregion
        #region Xml serialization

        public override void ReadXml(XmlReader xmlReader)
        {
            if (xmlReader == null)
                throw new ArgumentNullException("xmlReader");

            // Coordinates are reset before reading, so an axis whose tag is missing or empty comes
            // out as 0; for example, a vertex with only X and Y reads as Z = 0.
            X = 0;
            Y = 0;
            Z = 0;

            XmlHelper.ReadXmlTag(xmlReader, null,
                () =>
                {
                    // Each known coordinate is read with ParseDouble, which accepts comma or dot
                    // decimals; any other child element is skipped.
                    while (xmlReader.IsStartElement())
                    {
                        if (xmlReader.IsEmptyElement)
                        {
                            // Odd situation
                            xmlReader.Skip();
                            continue;
                        }

                        switch (xmlReader.LocalName)
                        {
                            case XXmlTag: X = ParseDouble(xmlReader); break;
                            case YXmlTag: Y = ParseDouble(xmlReader); break;
                            case ZXmlTag: Z = ParseDouble(xmlReader); break;

                            default: xmlReader.Skip(); break;
                        }
                    }
                });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            // All three coordinates are always written, even when they are zero, and in the
            // invariant culture, so the decimal separator is a dot.
            XmlHelper.WriteXmlTag(writer, MainXmlTag,
                () =>
                {
                    XmlHelper.WriteXmlTag(writer, XXmlTag, 
                        () => writer.WriteString(X.ToString(CultureInfo.InvariantCulture)));
                    
                    XmlHelper.WriteXmlTag(writer, YXmlTag, 
                        () => writer.WriteString(Y.ToString(CultureInfo.InvariantCulture)));

                    XmlHelper.WriteXmlTag(writer, ZXmlTag, 
                        () => writer.WriteString(Z.ToString(CultureInfo.InvariantCulture)));
                });
        }
        #endregion
    }
}
