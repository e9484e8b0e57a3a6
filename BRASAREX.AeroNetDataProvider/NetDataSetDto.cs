/*
 * Parses the whole file into in-memory lists, one per record kind, which DataProvider then walks
 * to build the scene. ReadXml is called with the reader on the root element, and each direct child
 * is a single record whose element name selects the DTO type. A file with fifty ribs therefore has
 * fifty "Ribs" elements. Each record is parsed by its own ReadXml and appended in document order,
 * which later decides things such as the order of a rib's intermediate points.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class NetDataSetDto : DataTransferObject
    {
        /// <summary>
        /// Each list is filled only by ReadXml and never cleared, so calling ReadXml again on the
        /// same instance appends to the records already held.
        /// </summary>
        private readonly List<BulkheadTypeDto> _bulkheadTypes = new List<BulkheadTypeDto>();
        private readonly List<ExcavationTypeDto> _excavationTypes = new List<ExcavationTypeDto>();
        private readonly List<LayerDto> _layers = new List<LayerDto>();
        private readonly List<LayerLevelDto> _layerLevels = new List<LayerLevelDto>();
        private readonly List<NodeDto> _nodes = new List<NodeDto>();
        private readonly List<RibDto> _ribs = new List<RibDto>();
        private readonly List<RibInnerNodeDto> _ribInnerNodes = new List<RibInnerNodeDto>();
        private readonly List<RibRoughnessDto> _ribRoughnesses = new List<RibRoughnessDto>();
        private readonly List<UserDefinedRibRoughnessDto> _userRibRoughnesses = new List<UserDefinedRibRoughnessDto>();

        /// <summary>
        /// AsReadOnly returns a wrapper over the live list, not a copy, so callers cannot add or
        /// remove records but do see later additions.
        /// </summary>
        public IEnumerable<BulkheadTypeDto> BulkheadTypes
        {
            get { return _bulkheadTypes.AsReadOnly(); }
        }

        public IEnumerable<ExcavationTypeDto> ExcavationTypes
        {
            get { return _excavationTypes.AsReadOnly(); }
        }

        public IEnumerable<LayerDto> Layers
        {
            get { return _layers.AsReadOnly(); }
        }

        public IEnumerable<LayerLevelDto> LayerLevels
        {
            get { return _layerLevels.AsReadOnly(); }
        }

        public IEnumerable<NodeDto> Nodes
        {
            get { return _nodes.AsReadOnly(); }
        }

        public IEnumerable<RibDto> Ribs
        {
            get { return _ribs.AsReadOnly(); }
        }

        public IEnumerable<RibInnerNodeDto> RibInnerNodes
        {
            get { return _ribInnerNodes.AsReadOnly(); }
        }

        public IEnumerable<RibRoughnessDto> RibRoughnesses
        {
            get { return _ribRoughnesses.AsReadOnly(); }
        }

        public IEnumerable<UserDefinedRibRoughnessDto> UserRibRoughnesses
        {
            get { return _userRibRoughnesses.AsReadOnly(); }
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            XmlHelper.ReadXmlTag(reader, null,
            () =>
            {
                // The loop runs while the reader sits on a start element, so it ends at the root's
                // end tag; each handler must move the reader past its element for the loop to
                // advance.
                while (reader.IsStartElement())
                {
                    switch (reader.LocalName)
                    {
                        // Repeated records of the same kind are all kept, and no duplicate ids are
                        // checked here, so DataProvider decides which duplicate wins.
                        case BulkheadTypeDto.XmlNode:
                            var bulkheadType = new BulkheadTypeDto();
                            bulkheadType.ReadXml(reader);
                            _bulkheadTypes.Add(bulkheadType);
                            break;
                        case ExcavationTypeDto.XmlNode:
                            var excavationType = new ExcavationTypeDto();
                            excavationType.ReadXml(reader);
                            _excavationTypes.Add(excavationType);
                            break;
                        case LayerDto.XmlNode:
                            var layer = new LayerDto();
                            layer.ReadXml(reader);
                            _layers.Add(layer);
                            break;
                        case LayerLevelDto.XmlNode:
                            var layerLevel = new LayerLevelDto();
                            layerLevel.ReadXml(reader);
                            _layerLevels.Add(layerLevel);
                            break;
                        case "Nodes":
                            var node = new NodeDto();
                            node.ReadXml(reader);
                            _nodes.Add(node);
                            break;
                        case "Ribs":
                            var rib = new RibDto();
                            rib.ReadXml(reader);
                            _ribs.Add(rib);
                            break;
                        case "IntermediateNodes":
                            var innerNode = new RibInnerNodeDto();
                            innerNode.ReadXml(reader);
                            _ribInnerNodes.Add(innerNode);
                            break;
                        // The two roughness lists are kept apart: in DataProvider, per-rib values
                        // from "DDERoughnessFactor" take precedence over excavation-type
                        // references from "BETRoughnessFactor".
                        case "BETRoughnessFactor":
                            var ribRoughness = new RibRoughnessDto();
                            ribRoughness.ReadXml(reader);
                            _ribRoughnesses.Add(ribRoughness);
                            break;
                        case "DDERoughnessFactor":
                            var userRibRoughness = new UserDefinedRibRoughnessDto();
                            userRibRoughness.ReadXml(reader);
                            _userRibRoughnesses.Add(userRibRoughness);
                            break;
                        // Unknown top-level elements are skipped by consuming each of their
                        // children with no action, so the reader moves on to the next record.
                        default:
                            XmlHelper.ReadXmlTag(reader, null,
                                () =>
                                {
                                    while (reader.IsStartElement())
                                    {
                                        XmlHelper.ReadXmlTag(reader, null, null);
                                    }
                                }
                            );
                            break;
                    }
                }
            }
            );
        }
    }
}
