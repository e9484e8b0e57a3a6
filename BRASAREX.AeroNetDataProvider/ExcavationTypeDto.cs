/*
 * Holds one excavation type record from the file: an id, a name and a roughness value.
 * DataProvider turns the roughness into a rib's alpha when a rib's roughness entry refers to this
 * id. ReadXml expects the reader on an "ExcavationTypes" element and fills the properties from its
 * children.
 */
using System;
using System.Xml;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class ExcavationTypeDto : DataTransferObject
    {
        public const string XmlNode = "ExcavationTypes";
        public const string IdXmlNode = "id";
        public const string NameXmlNode = "name";
        public const string RoughnessFactorXmlNode = "roughnessFactor";

        public int Id { get; set; }
        public string Name { get; set; }
        public double Roughness { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Child elements may come in any order. A missing one leaves its property at 0 or
            // null, and a repeated one overwrites the earlier value. Text that is not a valid
            // number makes ReadContentAsInt or ReadContentAsDouble throw.
            XmlHelper.ReadXmlTag(reader, null,
                () =>
                {
                    while (reader.IsStartElement())
                    {
                        switch (reader.LocalName)
                        {
                            case IdXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Id = reader.ReadContentAsInt());
                                break;
                            case NameXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Name = reader.ReadContentAsString());
                                break;
                            case RoughnessFactorXmlNode:
                                XmlHelper.ReadXmlTag(reader, null, () => Roughness = reader.ReadContentAsDouble());
                                break;
                            default:
                                XmlHelper.ReadXmlTag(reader, null, null);
                                break;
                        }
                    }
                }
            );
        }
    }
}
