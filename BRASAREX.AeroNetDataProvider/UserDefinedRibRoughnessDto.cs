/*
 * Holds a user-entered roughness for one rib from an aero_net XML file: the parent rib's id and
 * the roughness number. ReadXml sets each from its child element in any order. Missing elements
 * leave 0, and unknown ones are passed on to ReadXmlTag without an action.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    /// <summary>
    /// Шероховатость, введенная пользователем
    /// </summary>
    internal class UserDefinedRibRoughnessDto : DataTransferObject
    {
        public const string XmlNode = "DDERoughnessFactor";

        /// <summary>
        /// Shares the parentRibID element name with RibRoughnessDto; the outer XmlNode names,
        /// DDERoughnessFactor and BETRoughnessFactor, differ between the two record kinds.
        /// </summary>
        public const string RibIdXmlNode = "parentRibID";

        public const string RoughnessXmlNode = "value";

        public int RibId { get; set; }

        public double Roughness { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case RibIdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => RibId = reader.ReadContentAsInt());
                            break;
                        case RoughnessXmlNode:
                            // ReadContentAsDouble uses XML number rules, so "0.02" parses but
                            // "0,02" throws.
                            XmlHelper.ReadXmlTag(reader, null, () => Roughness = reader.ReadContentAsDouble());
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
