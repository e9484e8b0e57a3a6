/*
 * Holds one rib, a link between two node ids, read from an aero_net XML file: layer level Guid,
 * name, geometry, resistance inputs, and bulkhead and seal settings. The file's element names
 * often differ from the property names; for example, factualAeroFlow fills MeasuredQ,
 * containsVentWindow fills HasBulkhead, and the ribDumbBulkhead elements fill the Seal properties.
 * ReadXml reads child elements in any order and sets only those present. Absent fields keep their
 * defaults: 0, false, Guid.Empty or a null Name.
 */
using System;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class RibDto : DataTransferObject
    {
        public const string XmlNode = "Ribs";

        public const string IdXmlNode = "id";

        public const string LayerLevelIdXmlNode = "levelId";

        /// <summary>
        /// Endpoint ids are stored exactly as read; ReadXml does not check that they name existing
        /// nodes.
        /// </summary>
        public const string FromNodeIdXmlNode = "firstNodeID";

        public const string ToNodeIdXmlNode = "secondNodeID";

        public const string NameXmlNode = "name";

        public const string LengthXmlNode = "length";

        public const string CrossSectionAreaXmlNode = "crossSectionArea";

        /// <summary>
        /// ReadXml stores this index as a raw int without checking its range.
        /// </summary>
        public const string ResistanceCalculationMethodIndexXmlNode = "ribResistanceCalculationMethod";

        public const string UserDefinedResistanceXmlNode = "ribDirectResistance";

        public const string MeasuredQXmlNode = "factualAeroFlow";

        public const string UserDefinedDeltaPXmlNode = "differentialPressure";

        public const string HasBulkheadXmlNode = "containsVentWindow";

        public const string BulkheadTypeIndexXmlNode = "ribBulkheadType";

        public const string BulkheadXXmlNode = "ribBulkheadX";

        public const string BulkheadYXmlNode = "ribBulkheadY";

        public const string VentWindowCrossSectionAreaXmlNode = "ventWindowCrossSectionArea";

        /// <summary>
        /// These file elements speak of a dumb bulkhead; their values land in SealTypeId and
        /// SealAirFactor.
        /// </summary>
        public const string SealTypeIdXmlNode = "ribDumbBulkheadType";

        public const string SealAirFactorXmlNode = "ribDumbBulkheadAirFactor";

        public int Id { get; set; }

        public Guid LayerLevelId { get; set; }

        public int FromNodeId { get; set; }

        public int ToNodeId { get; set; }

        public string Name { get; set; }

        public double Length { get; set; }

        public double CrossSectionArea { get; set; }

        /// <summary>
        /// Задано по формуле, Q из замера, ΔP пользователем, Сопротивление пользователем
        /// </summary>
        public int ResistanceCalculationMethodIndex { get; set; }

        public double UserDefinedDeltaP { get; set; }

        public double MeasuredQ { get; set; }

        public double UserDefinedResistance { get; set; }

        /// <summary>
        /// HasBulkhead and the bulkhead and vent-window values are read independently, so a false
        /// flag does not clear them.
        /// </summary>
        public bool HasBulkhead { get; set; }

        public int BulkheadTypeIndex { get; set; }

        public double VentWindowCrossSectionArea { get; set; }

        public int SealTypeId { get; set; }

        public double SealAirFactor { get; set; }

        public double BulkheadX { get; set; }

        public double BulkheadY { get; set; }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                // Each pass reads one child element, and the loop ends when the reader leaves
                // start elements, at the rib's closing tag. A repeated element overwrites the
                // earlier value.
                while (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        case IdXmlNode:
                            // ReadContentAsInt throws if the text is not an integer, for example
                            // "12.0", so a malformed id stops the read.
                            XmlHelper.ReadXmlTag(reader, null, () => Id = reader.ReadContentAsInt());
                            break;
                        case LayerLevelIdXmlNode:
                            // Guid.Parse throws FormatException on malformed text, which ends the
                            // read of the whole rib.
                            XmlHelper.ReadXmlTag(reader, null, () => LayerLevelId = Guid.Parse(reader.ReadContentAsString()));
                            break;
                        case FromNodeIdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => FromNodeId = reader.ReadContentAsInt());
                            break;
                        case ToNodeIdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => ToNodeId = reader.ReadContentAsInt());
                            break;
                        case NameXmlNode:
                            XmlHelper.ReadXmlTag(reader, null,
                                                 () =>
                                                 {
                                                     // Name is set only when the reader is on a text
                                                     // node. Otherwise, for example for a name element
                                                     // with no text, Name keeps its previous value, which
                                                     // is null by default. With <name>Main</name>, Name
                                                     // becomes "Main".
                                                     if (reader.NodeType == XmlNodeType.Text)
                                                     {
                                                         Name = reader.ReadContentAsString();
                                                     }
                                                 }); 
                            
                            break;
                        case LengthXmlNode:
                            // ReadContentAsDouble follows XML number rules, so "3.5" parses but
                            // "3,5" throws.
                            XmlHelper.ReadXmlTag(reader, null, () => Length = reader.ReadContentAsDouble());
                            break;
                        case CrossSectionAreaXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => CrossSectionArea = reader.ReadContentAsDouble());
                            break;
                        case ResistanceCalculationMethodIndexXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => ResistanceCalculationMethodIndex = reader.ReadContentAsInt());
                            break;
                        case UserDefinedResistanceXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => UserDefinedResistance = reader.ReadContentAsDouble());
                            break;
                        case MeasuredQXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => MeasuredQ = reader.ReadContentAsDouble());
                            break;
                        case UserDefinedDeltaPXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => UserDefinedDeltaP = reader.ReadContentAsDouble());
                            break;
                        case HasBulkheadXmlNode:
                            // ReadContentAsBoolean accepts xs:boolean text: true, false, 1 or 0.
                            XmlHelper.ReadXmlTag(reader, null, () => HasBulkhead = reader.ReadContentAsBoolean());
                            break;
                        case BulkheadTypeIndexXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => BulkheadTypeIndex = reader.ReadContentAsInt());
                            break;
                        case BulkheadXXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => BulkheadX = reader.ReadContentAsDouble());
                            break;
                        case BulkheadYXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => BulkheadY = reader.ReadContentAsDouble());
                            break;
                        case VentWindowCrossSectionAreaXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => VentWindowCrossSectionArea = reader.ReadContentAsDouble());
                            break;
                        case SealTypeIdXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => SealTypeId = reader.ReadContentAsInt());
                            break;
                        case SealAirFactorXmlNode:
                            XmlHelper.ReadXmlTag(reader, null, () => SealAirFactor = reader.ReadContentAsDouble());
                            break;
                        default:
                            // Unknown children are passed to ReadXmlTag with no action, so the
                            // loop can advance past them without setting a property.
                            XmlHelper.ReadXmlTag(reader, null, null);
                            break;
                    }
                }
            });
        }
    }
}
