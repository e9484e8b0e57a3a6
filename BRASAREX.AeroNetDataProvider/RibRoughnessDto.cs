/*
 * Holds a reference-roughness record from an aero_net XML file: the parent rib's id and an
 * excavation type id, matched by the element names in the constants. ReadXml fills both from child
 * elements in any order. A missing element leaves 0, and unknown elements are stepped over.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    /// <summary>
    /// Шероховатость справочная
    /// </summary>
    internal class RibRoughnessDto : DataTransferObject
    {
        public const string XmlNode = "BETRoughnessFactor";

        public const string RibIdXmlNode = "parentRibID";

        public const string ExcavationTypeIdXmlNode = "excavationTypeID";

        public int RibId { get; set; }

        /// <summary>
        /// Stored as a raw integer; ReadXml does not map it to any type.
        /// </summary>
        public int ExcavationTypeId { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // Each pass reads one child element, and a repeated element overwrites the earlier
                // value.
                while (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case RibIdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => RibId = reader.ReadContentAsInt());
                            break;
                        case ExcavationTypeIdXmlNode:
                            // ReadContentAsInt throws on non-integer text, which stops the whole
                            // read.
                            XmlHelper.ReadXmlTag(reader, null, () => ExcavationTypeId = reader.ReadContentAsInt());
                            break;
                        default:
                            XmlHelper.ReadXmlTag(reader, null, null);
                            break;
                    }
                }
            });
        }
    }
}
