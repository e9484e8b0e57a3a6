/*
 * Models a schema node and maps it to and from a Node XML element. A node has an ID, X, Y and Z
 * coordinates and an atmosphere flag. ReadXml resets the ID and coordinates before reading, so a
 * missing tag gives 0. WriteXml always writes the ID and coordinates, but writes the flag only
 * when it is set.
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
    /// The node is a structure place where ribs meet.
    /// </summary>
    internal class CadRibEndNode : CadObject
    {
        #region Constants

        public const string MainXmlTag = "Node";
        public const string IdXmlTag = "ID";
        public const string XXmlTag = "X";
        public const string YXmlTag = "Y";
        public const string ZXmlTag = "Z";
        public const string HasAtmosphereXmlTag = "HasAtmosphere";

        #endregion
        #region Main properties
        
        public int Id { get; set; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        
        public bool HasAtmosphere { get; set; }

        #endregion
        #region Xml serialization

        public override void ReadXml(XmlReader xmlReader)
        {
            if (xmlReader == null)
                throw new ArgumentNullException("xmlReader");


            // HasAtmosphere is not reset here, so reading into an instance whose flag is already
            // true keeps it true when the element has no such tag.
            Id = 0;
            X = 0;
            Y = 0;
            Z = 0;

            XmlHelper.ReadXmlTag(xmlReader, null,
                () =>
                {
                    // IsStartElement first moves past whitespace and comments, so no explicit
                    // MoveToContent call is needed between child elements.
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
                            // A missing ID stays 0. CadSchema keys nodes by ID, so several nodes
                            // without an ID shrink to the first one read.
                            case IdXmlTag: Id = xmlReader.ReadElementContentAsInt(); break;
                            case XXmlTag: X = ParseDouble(xmlReader); break;
                            case YXmlTag: Y = ParseDouble(xmlReader); break;
                            case ZXmlTag: Z = ParseDouble(xmlReader); break;
                            case HasAtmosphereXmlTag:
                                // Only the exact text "True" sets the flag; "true", "1" or " True
                                // " all read as false.
                                HasAtmosphere = xmlReader.ReadElementContentAsString() == "True";
                                break;

                            default: xmlReader.Skip(); break;
                        }
                    }
                });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, MainXmlTag,
                () =>
                {
                    XmlHelper.WriteXmlTag(writer, IdXmlTag,
                        () => writer.WriteString(Id.ToString(CultureInfo.InvariantCulture)));

                    XmlHelper.WriteXmlTag(writer, XXmlTag, 
                        () => writer.WriteString(X.ToString(CultureInfo.InvariantCulture)));

                    XmlHelper.WriteXmlTag(writer, YXmlTag, 
                        () => writer.WriteString(Y.ToString(CultureInfo.InvariantCulture)));

                    XmlHelper.WriteXmlTag(writer, ZXmlTag, 
                        () => writer.WriteString(Z.ToString(CultureInfo.InvariantCulture)));

                    // Leaving out the tag when the flag is false matches the reader, which leaves
                    // a new instance's flag false when the tag is absent.
                    if (HasAtmosphere)
                        XmlHelper.WriteXmlTag(writer, HasAtmosphereXmlTag,
                                                () => writer.WriteString("True"));
                });
        }
        #endregion
    }
}
