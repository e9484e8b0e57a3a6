/*
 * Holds one level of a layer: an order index plus separate collections of ribs, rib end nodes and
 * nodes. Each collection is kept free of duplicates through its Add method. ReadXml clears all
 * three lists and then looks for the optional wrappers in a fixed order (ribs, then rib end nodes,
 * then nodes), which is the same order WriteXml emits them. A wrapper that appears in a different
 * order is not matched by these checks. Empty collections produce no wrapper, and a missing
 * wrapper reads back as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class LayerLevelDto : DataTransferObject
    {
        public const string XmlTag = "layerLevel";
        public const string OrderIndexAttribute = "orderIndex";
        public const string RibsTag = "ribs";
        public const string NodesTag = "nodes";
        public const string RibEndNodesTag = "ribEndNodes";

        /// <summary>
        /// The three lists are exposed only as IEnumerable, so changes go through the Add and
        /// Remove methods, which reject null.
        /// </summary>
        readonly List<RibDto> _ribs = new List<RibDto>();
        readonly List<RibEndNodeDto> _ribEndNodes = new List<RibEndNodeDto>();
        readonly List<NodeDto> _nodes = new List<NodeDto>();
        
        public int OrderIndex { get; set; }

        public IEnumerable<RibDto> Ribs => _ribs;
        public IEnumerable<NodeDto> Nodes => _nodes;
        public IEnumerable<RibEndNodeDto> RibEndNodes => _ribEndNodes;

        public void AddRib(RibDto rib)
        {
            if (rib == null) { throw new ArgumentNullException(nameof(rib)); }

            // A rib that is already present is not added again.
            if (!_ribs.Contains(rib))
            {
                _ribs.Add(rib);
            }
        }

        public void RemoveRib(RibDto rib)
        {
            if (rib == null) { throw new ArgumentNullException(nameof(rib)); }

            if (_ribs.Contains(rib))
            {
                _ribs.Remove(rib);
            }
        }

        public void AddNode(NodeDto node)
        {
            if (node == null) { throw new ArgumentNullException(nameof(node)); }

            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
            }
        }

        public void RemoveNode(NodeDto node)
        {
            if (node == null) { throw new ArgumentNullException(nameof(node)); }

            if (_nodes.Contains(node))
            {
                _nodes.Remove(node);
            }
        }

        public void AddRibEndNode(RibEndNodeDto ribEndNode)
        {
            if (ribEndNode == null) { throw new ArgumentNullException(nameof(ribEndNode)); }

            if (!_ribEndNodes.Contains(ribEndNode))
            {
                _ribEndNodes.Add(ribEndNode);
            }
        }

        public void RemoveRibEndNode(RibEndNodeDto ribEndNode)
        {
            if (ribEndNode == null) { throw new ArgumentNullException(nameof(ribEndNode)); }

            if (_ribEndNodes.Contains(ribEndNode))
            {
                _ribEndNodes.Remove(ribEndNode);
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // All three lists are cleared so that a repeated read replaces the old content rather
            // than appending fresh objects to it.
            _ribs.Clear();
            _ribEndNodes.Clear();
            _nodes.Clear();

            XmlHelper.ReadXmlTag(reader, () =>
            {
                // A missing orderIndex attribute gives 0.
                OrderIndex = XmlHelper.ReadIntAttribute(reader, OrderIndexAttribute, true) ?? 0;
            }, () =>
            {
                // Each wrapper is optional and is recognized only by the name of the element the
                // reader is currently on.
                if (reader.LocalName == RibsTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // The loop ends at the first child that is not a rib, so RibDto.ReadXml
                        // must move past each rib element.
                        while (reader.LocalName == RibDto.XmlTag)
                        {
                            var rib = new RibDto();
                            rib.ReadXml(reader);
                            AddRib(rib);
                        }
                    });
                }

                // MoveToContent skips whitespace, comments and processing instructions. Without
                // it, the name check would see a whitespace node with an empty LocalName and miss
                // the next wrapper.
                reader.MoveToContent();

                if (reader.LocalName == RibEndNodesTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        while (reader.LocalName == RibEndNodeDto.XmlTag)
                        {
                            var ribEndNode = new RibEndNodeDto();
                            ribEndNode.ReadXml(reader);
                            AddRibEndNode(ribEndNode);
                        }
                    });
                }

                // The same skip is needed again before checking for the nodes wrapper.
                reader.MoveToContent();

                if (reader.LocalName == NodesTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        while (reader.LocalName == NodeDto.XmlTag)
                        {
                            var node = new NodeDto();
                            node.ReadXml(reader);
                            AddNode(node);
                        }
                    });
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                // The invariant culture keeps the index text independent of the current culture.
                writer.WriteAttributeString(OrderIndexAttribute, OrderIndex.ToString(CultureInfo.InvariantCulture));
                
                // The wrappers must be written in the order ribs, rib end nodes, nodes, because
                // ReadXml checks for them only in that sequence. An empty collection writes no
                // wrapper at all.
                if (_ribs.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, RibsTag, () =>
                    {
                        foreach (var rib in _ribs)
                        {
                            rib.WriteXml(writer);
                        }
                    });
                }
                
                // Rib end nodes go between ribs and nodes to match the reader's second check.
                if (_ribEndNodes.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, RibEndNodesTag, () =>
                    {
                        foreach (var ribEndNode in _ribEndNodes)
                        {
                            ribEndNode.WriteXml(writer);
                        }
                    });
                }

                // Nodes come last, matching the reader's final check.
                if (_nodes.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, NodesTag, () =>
                    {
                        foreach (var node in _nodes)
                        {
                            node.WriteXml(writer);
                        }
                    });
                }
            });
        }
    }
}
