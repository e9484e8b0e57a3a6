/*
 * Models one arc (rib) of a CAD schema and maps it to and from an Arc XML element. An arc holds an
 * ID, an optional name, the IDs of its end nodes, optional positive measurements and an unordered
 * set of intermediate vertices. ReadXml accepts the child tags in any order and skips unknown or
 * empty ones. WriteXml writes them in a fixed order and leaves out optional values that were never
 * set. Because the setters ignore zero and negative numbers, such values read from XML never
 * appear in the written output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    internal class CadRib : CadObject
    {
        #region Constants

        public const string MainXmlTag = "Arc";
        public const string IdXmlTag = "ID";
        public const string NameXmlTag = "Name";
        public const string FromNodeIdXmlTag = "BeginNodeID";
        public const string ToNodeIdXmlTag = "EndNodeID";
        public const string LengthXmlTag = "Length";
        public const string CrossAreaXmlTag = "SectionArea";
        public const string PerimeterXmlTag = "Perimeter";
        public const string ResistanceXmlTag = "Resistance";
        public const string VerticesXmlTag = "Vertices";

        #endregion
        #region Main properties
        
        public int Id { get; set; }
        public string Name { get; set; }

        private double? _length;
        /// <summary>
        /// Only positive values are stored. Setting 0 or -2.5 keeps the previous value. Setting
        /// null passes the check, because a lifted comparison with null is false, and so clears the
        /// value. The three properties below follow the same rule.
        /// </summary>
        public double? Length
        {
            get { return _length; }
            set { if (value <= 0) return; _length = value; }
        }

        private double? _crossSectionArea;
        public double? CrossSectionArea
        {
            get { return _crossSectionArea; }
            set { if (value <= 0) return; _crossSectionArea = value; }
        }

        private double? _perimeter;
        public double? Perimeter
        {
            get { return _perimeter; }
            set { if (value <= 0) return; _perimeter = value; }
        }

        private double? _resistance;
        public double? Resistance
        {
            get { return _resistance; }
            set { if (value <= 0) return; _resistance = value; }
        }

        public int FromNodeId { get; set; }
        public int ToNodeId { get; set; }
        #endregion
        #region Inner rib nodes

        /// <summary>
        /// Returns the same node so calls can be chained. CadRibInnerNode does not override
        /// equality, so the set compares vertices by reference: two separate vertices with equal
        /// coordinates are both kept, and one instance added twice is stored once.
        /// </summary>
        public CadRibInnerNode AddInnerNode(CadRibInnerNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            if (!_innerNodes.Contains(node))
                _innerNodes.Add(node);

            return node;
        }

        /// <summary>
        /// Removing a vertex that is not in the set does nothing.
        /// </summary>
        public void RemoveInnerNode(CadRibInnerNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            if (_innerNodes.Contains(node))
                _innerNodes.Remove(node);
        }

        /// <summary>
        /// Returns the set itself, not a copy, so callers see later changes; HashSet does not
        /// promise that enumeration follows insertion order.
        /// </summary>
        public IEnumerable<CadRibInnerNode> InnerNodes { get { return _innerNodes; }}
        private readonly HashSet<CadRibInnerNode> _innerNodes = new HashSet<CadRibInnerNode>();

        #endregion
        #region Xml serialization

        /// <summary>
        /// Fills this instance from an Arc element without resetting it first. ID and Name keep
        /// their earlier values when their tags are absent, and vertices are added to any the arc
        /// already holds.
        /// </summary>
        public override void ReadXml(XmlReader xmlReader)
        {
            if (xmlReader == null)
                throw new ArgumentNullException("xmlReader");

            XmlHelper.ReadXmlTag(xmlReader, null,
                () =>
                {
                    // Read all the child XML tags
                    while (xmlReader.IsStartElement())
                    {
                        // An empty element such as <Length/> carries no value, so it is skipped
                        // and the property keeps its current value.
                        if (xmlReader.IsEmptyElement) // A odd situation
                        {
                            xmlReader.Skip();
                            continue;
                        }

                        switch (xmlReader.LocalName)
                        {
                            case IdXmlTag: Id = xmlReader.ReadElementContentAsInt(); break;
                            case NameXmlTag: Name = xmlReader.ReadElementContentAsString(); break;
                            case FromNodeIdXmlTag: FromNodeId = xmlReader.ReadElementContentAsInt(); break;
                            case ToNodeIdXmlTag: ToNodeId = xmlReader.ReadElementContentAsInt(); break;

                            // A length of 0 in the file is dropped by the setter, which leaves
                            // Length null so that WriteXml later leaves out the tag.
                            case LengthXmlTag: Length = ParseDouble(xmlReader); break;
                            case CrossAreaXmlTag: CrossSectionArea = ParseDouble(xmlReader); break;
                            case PerimeterXmlTag: Perimeter = ParseDouble(xmlReader); break;
                            case ResistanceXmlTag: Resistance = ParseDouble(xmlReader); break;

                            case VerticesXmlTag:
                                XmlHelper.ReadXmlTag(xmlReader, null,
                                    () =>
                                    {
                                        // The loop depends on each ReadXml call moving past its
                                        // Vertex element, and it ends at the first element with
                                        // another name.
                                        while (xmlReader.LocalName == CadRibInnerNode.MainXmlTag)
                                        {
                                            // Read another node
                                            var innerNode = new CadRibInnerNode();
                                            innerNode.ReadXml(xmlReader);

                                            // Added straight to the set instead of through
                                            // AddInnerNode; its null check is not needed here,
                                            // since the node was just created.
                                            _innerNodes.Add(innerNode);
                                        }
                                    });
                                break;

                            // An unknown tag is skipped whole, together with any children it has.
                            default: xmlReader.Skip(); break;
                        }

                        // We ended reading this tag's other values. Spewk to the next node!
                        xmlReader.MoveToContent();
                    }
                });
        }

        /// <summary>
        /// Writes the children in a fixed order: ID, Name, BeginNodeID, EndNodeID, SectionArea,
        /// Length, Perimeter, Resistance, Vertices. ReadXml does not depend on this order. Numbers
        /// use the invariant culture, so the decimal separator is a dot, which ParseDouble reads
        /// back.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            XmlHelper.WriteXmlTag(writer, MainXmlTag,
                () =>
                {
                    // Id
                    XmlHelper.WriteXmlTag(writer, IdXmlTag, () => writer.WriteString(Id.ToString(CultureInfo.InvariantCulture)));

                    // Name
                    if (!string.IsNullOrEmpty(Name))
                        XmlHelper.WriteXmlTag(writer, NameXmlTag, () => writer.WriteString(Name));

                    // Nodes
                    XmlHelper.WriteXmlTag(writer, FromNodeIdXmlTag,
                        () => writer.WriteString(FromNodeId.ToString(CultureInfo.InvariantCulture)));

                    XmlHelper.WriteXmlTag(writer, ToNodeIdXmlTag,
                        () => writer.WriteString(ToNodeId.ToString(CultureInfo.InvariantCulture)));

                    // Cross area
                    if (CrossSectionArea != null)
                        XmlHelper.WriteXmlTag(writer, CrossAreaXmlTag,
                            () => writer.WriteString(CrossSectionArea.Value.ToString(CultureInfo.InvariantCulture)));

                    // Length
                    if (Length != null)
                        XmlHelper.WriteXmlTag(writer, LengthXmlTag,
                            () => writer.WriteString(Length.Value.ToString(CultureInfo.InvariantCulture)));

                    // Perimeter
                    if (Perimeter != null)
                        XmlHelper.WriteXmlTag(writer, PerimeterXmlTag,
                            () => writer.WriteString(Perimeter.Value.ToString(CultureInfo.InvariantCulture)));

                    // Resistance
                    if (Resistance != null)
                        XmlHelper.WriteXmlTag(writer, ResistanceXmlTag,
                            () => writer.WriteString(Resistance.Value.ToString(CultureInfo.InvariantCulture)));

                    // Inner rib nodes
                    if (_innerNodes.Count > 0)
                        XmlHelper.WriteXmlTag(writer, VerticesXmlTag,
                            () =>
                            {
                                // Copies the set to a list before writing. An empty set never gets
                                // here, because the Vertices tag is left out when there are no
                                // vertices.
                                var innerNodes = _innerNodes.ToList();
                                for (int i = 0; i < innerNodes.Count; ++i)
                                    innerNodes[i].WriteXml(writer);
                            });
                });
        }
        #endregion
    }
}
