/*
 * Holds a whole CAD schema as two ID-keyed collections, end nodes and arcs (ribs), and maps it to
 * and from a Structure XML element with a Nodes section and an Arcs section. ReadXml clears both
 * collections and rebuilds them, and each CadRibEndNode and CadRib reads its own element. WriteXml
 * writes the nodes before the arcs and leaves out any section that is empty. Arcs refer to nodes
 * only through FromNodeId and ToNodeId, and nothing here checks that those IDs exist among the
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Kind of a adapter for XML serialization
    /// </summary>
    internal class CadSchema : CadObject
    {
        #region Constants
        public const string MainXmlTag = "Structure";
        public const string RibEndNodesXmlTag = "Nodes";
        public const string RibsXmlTag = "Arcs";
        #endregion
        #region Main fields

        #region Arcs (ribs)

        /// <summary>
        /// Enumerates the dictionary's values directly. Changing the schema during enumeration
        /// throws, and Dictionary does not promise any particular order.
        /// </summary>
        public IEnumerable<CadRib> Ribs { get { return _ribs.Values; } }

        private readonly Dictionary<int, CadRib> _ribs = new Dictionary<int, CadRib>();

        public int RibCount { get { return _ribs.Count; } }

        /// <summary>
        /// The first rib with a given ID is the one kept. Adding another rib with the same ID
        /// stores nothing but still returns the argument, so the result does not tell callers
        /// whether the rib was added.
        /// </summary>
        public CadRib AddRib(CadRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            if (!_ribs.ContainsKey(rib.Id))
                _ribs.Add(rib.Id, rib);

            return rib;
        }

        /// <summary>
        /// Removing an unknown ID does nothing.
        /// </summary>
        public void RemoveRib(int ribId)
        {
            if (_ribs.ContainsKey(ribId))
                _ribs.Remove(ribId);
        }

        /// <summary>
        /// Returns null instead of throwing when no rib has that ID.
        /// </summary>
        public CadRib Rib(int ribId)
        {
            return _ribs.ContainsKey(ribId) ? _ribs[ribId] : null;
        }

        #endregion
        #region Nodes

        public IEnumerable<CadRibEndNode> EndNodes { get { return _endNodes.Values; } }

        private readonly Dictionary<int, CadRibEndNode> _endNodes = new Dictionary<int, CadRibEndNode>();

        public int EndNodeCount { get { return _endNodes.Count; } }

        /// <summary>
        /// Same first-one-kept rule as AddRib: once a node with ID 7 is stored, a second node with
        /// ID 7 is ignored.
        /// </summary>
        public CadRibEndNode AddEndNode(CadRibEndNode endNode)
        {
            if (endNode == null)
                throw new ArgumentNullException("endNode");

            if (!_endNodes.ContainsKey(endNode.Id))
                _endNodes.Add(endNode.Id, endNode);

            return endNode;
        }

        public void RemoveEndNode(int nodeId)
        {
            if (_endNodes.ContainsKey(nodeId))
                _endNodes.Remove(nodeId);
        }

        /// <summary>
        /// Returns null for an unknown node ID.
        /// </summary>
        public CadRibEndNode EndNode(int nodeId)
        {
            return _endNodes.ContainsKey(nodeId) ? _endNodes[nodeId] : null;
        }
        #endregion
        #endregion
        #region Implemetation of IXmlSerializable

        public override void ReadXml(XmlReader xmlReader)
        {
            if (xmlReader == null)
                throw new ArgumentNullException("xmlReader");

            // Clearing first makes ReadXml replace the schema's contents instead of merging new
            // items into them.
            _endNodes.Clear();
            _ribs.Clear();

            XmlHelper.ReadXmlTag(xmlReader, null,
                () =>
                {
                    while (xmlReader.IsStartElement())
                    {
                        // An empty element such as <Nodes/> or <Arcs/> holds nothing and is
                        // skipped.
                        if (xmlReader.IsEmptyElement)
                        {
                            // Odd situation
                            xmlReader.Skip();
                            continue;
                        }

                        if (xmlReader.LocalName == RibEndNodesXmlTag)
                        {
                            XmlHelper.ReadXmlTag(xmlReader, null,
                                () =>
                                {
                                    // Reads Node elements one after another until an element with
                                    // another name appears. For a duplicate ID the node read first
                                    // is kept; for example, two nodes with ID 5 leave only the
                                    // earlier one.
                                    while (xmlReader.LocalName == CadRibEndNode.MainXmlTag) // "Node"
                                    {
                                        var node = new CadRibEndNode();
                                        node.ReadXml(xmlReader);
                                        if (!_endNodes.ContainsKey(node.Id))
                                            _endNodes.Add(node.Id, node);
                                    }
                                });
                        }
                        else if (xmlReader.LocalName == RibsXmlTag)
                        {
                            XmlHelper.ReadXmlTag(xmlReader, null,
                                () =>
                                {
                                    // Arcs are read the same way as nodes and keyed by their ID;
                                    // an arc whose ID has already been seen is dropped.
                                    while (xmlReader.LocalName == CadRib.MainXmlTag) // "Arc"
                                    {
                                        var node = new CadRib();
                                        node.ReadXml(xmlReader);
                                        if (!_ribs.ContainsKey(node.Id))
                                            _ribs.Add(node.Id, node);
                                    }
                                });
                        }
                        else
                            xmlReader.Skip();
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
                    // The emptiness check uses the dictionary count, so a schema without nodes
                    // writes no Nodes element at all.
                    var endNodes = _endNodes.Values.ToList();
                    if (_endNodes.Count > 0)
                        XmlHelper.WriteXmlTag(writer, RibEndNodesXmlTag,
                            () =>
                            {
                                for (int i = 0; i < endNodes.Count; ++i)
                                    endNodes[i].WriteXml(writer);
                            });

                    var edges = _ribs.Values.ToList();
                    if (_ribs.Count > 0)
                        XmlHelper.WriteXmlTag(writer, RibsXmlTag,
                            () =>
                            {
                                for (int i = 0; i < edges.Count; ++i)
                                    edges[i].WriteXml(writer);
                            });
                });
        }
        #endregion
    }
}
