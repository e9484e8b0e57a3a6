/*
 * Holds one network node read from an aero_net XML file: an integer id, plane coordinates, a
 * pressure value and the Guid of its layer level. ReadXml takes the child elements in any order
 * and fills the matching property. A missing element leaves its property at the default (0, 0.0 or
 * Guid.Empty).
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class NodeDto : DataTransferObject
    {
        public const string XmlNode = "Nodes";

        public const string IdXmlNode = "id";

        public const string XXmlNode = "x";

        public const string YXmlNode = "y";

        public const string LayerLevelIdXmlNode = "levelId";

        /// <summary>
        /// The property is ReducedPressure, but the file element it reads is named
        /// atmosphericPressure.
        /// </summary>
        public const string ReducedPressureXmlNode = "atmosphericPressure";

        public int Id { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double ReducedPressure { get; set; }

        public Guid LayerLevelId { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // Each pass reads one child element, and the loop stops when the reader is no
                // longer on a start element, at the node's closing tag. If an element appears
                // twice, the later value overwrites the earlier one.
                while (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case IdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => Id = reader.ReadContentAsInt());
                            break;
                        case XXmlNode:
                            // ReadContentAsDouble follows XML number rules, so "3.5" parses but a
                            // comma decimal such as "3,5" throws.
                            XmlHelper.ReadXmlTag(reader, null, () => X = reader.ReadContentAsDouble());
                            break;
                        case YXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => Y = reader.ReadContentAsDouble());
                            break;
                        case ReducedPressureXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => ReducedPressure = reader.ReadContentAsDouble());
                            break;
                        case LayerLevelIdXmlNode:
                            // Guid.Parse throws FormatException on malformed text, which ends the
                            // read of the whole node.
                            XmlHelper.ReadXmlTag(reader, null, () => LayerLevelId = Guid.Parse(reader.ReadContentAsString()));
                            break;
                        default:
                            // Unknown children are passed to ReadXmlTag with no action, so the
                            // loop can move on to the next sibling without setting anything.
                            XmlHelper.ReadXmlTag(reader, null, null);
                            break;
                    }
                }
            });
        }
    }
}
