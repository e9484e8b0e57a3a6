/*
 * Holds one bulkhead type record read from the file's XML: its id, name and air factor. ReadXml
 * expects the reader on a "BulkheadTypes" element and fills the properties from that element's
 * children.
 */
using System;
using System.Xml;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class BulkheadTypeDto : DataTransferObject
    {
        public const string XmlNode = "BulkheadTypes";
        public const string IdXmlNode = "id";
        public const string NameXmlNode = "name";
        public const string AirFactorXmlNode = "airFactor";

        public int Id { get; set; }
        public string Name { get; set; }
        public double AirFactor { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Each known child sets its property from the element text. A child missing from the
            // file leaves its property at the default (0 or null), and a repeated child overwrites
            // the earlier value.
            XmlHelper.ReadXmlTag(reader, null,
                () =>
                {
                    while (reader.IsStartElement())
                    {
                        switch (reader.LocalName)
                        {
                            case IdXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, ()=> Id = reader.ReadContentAsInt() );
                                break;
                            case NameXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Name = reader.ReadContentAsString() );
                                break;
                            case AirFactorXmlNode:
                                XmlHelper.ReadXmlTag( reader, null, () => AirFactor = reader.ReadContentAsDouble() );
                                break;
                            // Unrecognised children are passed with no body action, so the loop
                            // can move past them instead of stopping on an unknown name.
                            default:
                                XmlHelper.ReadXmlTag( reader, null, null );
                                break;
                        }
                    }
                }
            );
        }
    }
}
