/*
 * Describes a single placed node and maps it to and from a node element. A node has an id, an item
 * code, an x/y/z position, a rotation, a scale, a document name, custom fields, reference marks,
 * route settings and precautions data. ReadXml parses the attributes with fallbacks, then reads
 * the custom fields, an optional refMarks wrapper, and finally the routes and precautions wrappers
 * through the private helpers. WriteXml emits the same sequence. Each reference mark is built with
 * this node's Z as its fallback elevation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class NodeDto : DataTransferObject
    {
        public const string XmlTag = "node";
        public const string IdAttribute = "id";
        public const string ItemCodeAttribute = "itemCode";
        public const string XAttribute = "x";
        public const string YAttribute = "y";
        public const string ZAttribute = "z";
        public const string RotationAngleAttribute = "rotationAngle";
        public const string ScaleAttribute = "scale";
        public const string DocumentInternalNameAttribute = "document";
        public const string RefMarksTag = "refMarks";
        public const string PrecautionsTag = "precautions";
        public const string RoutesTag = "routes";
        public const string RouteTag = "route";

        /// <summary>
        /// These name the attributes of each route child. The id text is the same as the node's own
        /// id attribute, but it applies to route elements.
        /// </summary>
        public const string RouteIdAttribute = "id";
        public const string RouteDepartmentNameAttribute = "departmentName";
        public const string RouteValueAttribute = "value";

        /// <summary>
        /// Reference marks are held privately, so additions go through AddRefMark, which rejects
        /// null and skips duplicates.
        /// </summary>
        readonly List<NodeRefMarkDto> _refMarks = new List<NodeRefMarkDto>();
        public NodeDto()
        {
            Routes = new List<RouteSettings>();
            Precautions = new List<PrecautionsData>();
            CustomFields = new FieldCollection();
            // A new node starts at scale 1, the same value ReadXml uses when the scale attribute
            // is missing.
            Scale = 1;
        }

        public Guid Id { get; set; }

        public int ItemCode { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double RotationAngle { get; set; }

        public double Scale { get; set; }

        public string DocumentInternalName { get; set; }

        public List<RouteSettings> Routes { get; set; }

        public List<PrecautionsData> Precautions { get; set; }

        public FieldCollection CustomFields { get; set; }

        public IEnumerable<NodeRefMarkDto> RefMarks => _refMarks;

        public void AddRefMark(NodeRefMarkDto refMark)
        {
            if (refMark == null) { throw new ArgumentNullException(nameof(refMark)); }

            if (!_refMarks.Contains(refMark))
            {
                _refMarks.Add(refMark);
            }
        }

        public void RemoveRefMark(NodeRefMarkDto refMark)
        {
            if (refMark == null) { throw new ArgumentNullException(nameof(refMark)); }

            if (_refMarks.Contains(refMark))
            {
                _refMarks.Remove(refMark);
            }
        }

        private void ReadPrecautionsData(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // The list is cleared first, so a read that finds no wrapper leaves Precautions empty.
            Precautions.Clear();
            // IsStartElement first calls MoveToContent. When the reader is already on the node's
            // closing tag, the method returns without consuming anything.
            if (!reader.IsStartElement())
            {
                return;
            }

            // The wrapper's name is not checked here: whichever start element comes next is
            // treated as the precautions container.
            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    // Reading stops at the first child that is not a precautions entry.
                    if (reader.LocalName != PrecautionsDataDto.XmlTag)
                    {
                        return;
                    }
                    // An entry with no attributes is skipped whole, with its subtree, and adds
                    // nothing to the list.
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                    }
                    else
                    {
                        var b = new PrecautionsData();
                        var dto = new PrecautionsDataDto();
                        // The DTO reads the element into the new PrecautionsData object, which is
                        // then stored.
                        dto.ReadXml(reader, b);
                        Precautions.Add(b);
                        // MoveToContent steps over whitespace so that the next IsStartElement and
                        // name check see the next element.
                        reader.MoveToContent();
                    }
                }
            });
        }

        private void ReadRoutes(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // Routes are cleared first, and like precautions they are located by position rather
            // than by wrapper name.
            Routes.Clear();
            if (!reader.IsStartElement())
            {
                return;
            }

            XmlHelper.ReadXmlTag(reader, null, () =>
            {
                while (reader.IsStartElement())
                {
                    if (reader.LocalName != RouteTag)
                    {
                        return;
                    }
                    if (!reader.HasAttributes)
                    {
                        reader.Skip();
                    }
                    else
                    {
                        var route = new RouteSettings();
                        // Only the attribute callback is given, so each route's content comes from
                        // its attributes alone. A missing id becomes Guid.Empty, and a missing
                        // department name or value becomes an empty string.
                        XmlHelper.ReadXmlTag(
                            reader,
                            () =>
                            {
                                route.Id = XmlHelper.ReadGuidAttribute(reader, RouteIdAttribute, true) ?? Guid.Empty;
                                // The departmentName attribute is stored in RescueParty.
                                route.RescueParty = XmlHelper.ReadStringAttribute(reader, RouteDepartmentNameAttribute, false) ?? string.Empty;
                                route.Route = XmlHelper.ReadStringAttribute(reader, RouteValueAttribute, false) ?? string.Empty;
                            },
                            null
                        );
                        Routes.Add(route);
                        reader.MoveToContent();
                    }
                }
            });
        }

        /// <summary>
        /// The precautions wrapper is written even when the list is empty.
        /// </summary>
        private void WritePrecautionsData(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, PrecautionsTag, () =>
            {
                foreach (var obj in Precautions)
                {
                    var dto = new PrecautionsDataDto();
                    dto.WriteXml(writer, obj);
                }
            });
        }

        private void WriteRoutes(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, RoutesTag, () =>
            {
                foreach (var route in Routes)
                {
                    XmlHelper.WriteXmlTag(writer, RouteTag, () =>
                    {
                        // Guid.ToString writes the hyphenated 8-4-4-4-12 hex form.
                        writer.WriteAttributeString(RouteIdAttribute, route.Id.ToString());
                        writer.WriteAttributeString(RouteDepartmentNameAttribute, route.RescueParty);
                        writer.WriteAttributeString(RouteValueAttribute, route.Route);
                    });
                }
            });
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            // Only the reference marks are cleared here. Routes and Precautions are cleared inside
            // their own read helpers.
            _refMarks.Clear();
            XmlHelper.ReadXmlTag(reader, () =>
            {
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true) ?? Guid.Empty;
                ItemCode = XmlHelper.ReadIntAttribute(reader, ItemCodeAttribute, true) ?? 0;
                X = XmlHelper.ReadDoubleAttribute(reader, XAttribute, true) ?? 0;
                Y = XmlHelper.ReadDoubleAttribute(reader, YAttribute, true) ?? 0;
                // A missing z attribute gives 0.0, and the reference marks below then inherit that
                // value as their fallback.
                Z = XmlHelper.ReadDoubleAttribute(reader, ZAttribute, false) ?? 0.0;
                // A missing scale gives 1, matching the constructor default.
                Scale = XmlHelper.ReadDoubleAttribute(reader, ScaleAttribute, true) ?? 1;
                RotationAngle = XmlHelper.ReadDoubleAttribute(reader, RotationAngleAttribute, true) ?? 0;
                DocumentInternalName = XmlHelper.ReadStringAttribute(reader, DocumentInternalNameAttribute, false) ?? string.Empty;
            }, () =>
            {
                ReadCustomFields(reader, CustomFields);
                // This skips whitespace after the custom fields so that the refMarks name check
                // sees the next element.
                reader.MoveToContent();

                if (reader.LocalName == RefMarksTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        while (reader.LocalName == NodeRefMarkDto.XmlTag)
                        {
                            // The node's Z, already set from the attributes, becomes the mark's
                            // fallback elevation.
                            var refMark = new NodeRefMarkDto(Z);
                            refMark.ReadXml(reader);
                            AddRefMark(refMark);
                        }
                    });
                }
                // Routes must be read before precautions because neither helper checks its
                // wrapper's name. The order has to match WriteXml.
                ReadRoutes(reader);
                ReadPrecautionsData(reader);
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(IdAttribute, Id.ToString());
                writer.WriteAttributeString(ItemCodeAttribute, ItemCode.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(XAttribute, X.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(YAttribute, Y.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ZAttribute, Z.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(ScaleAttribute, Scale.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(RotationAngleAttribute, RotationAngle.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(DocumentInternalNameAttribute, DocumentInternalName);
                WriteCustomFields(writer, CustomFields);

                // The refMarks wrapper is written only when there are marks, which matches the
                // reader's conditional name check.
                if (_refMarks.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, RefMarksTag, () =>
                    {
                        foreach (var refMark in _refMarks)
                        {
                            refMark.WriteXml(writer);
                        }
                    });
                }

                // The routes and precautions wrappers are always written, even when empty. This
                // keeps them in the positions where the reader's position-based helpers expect
                // them.
                WriteRoutes(writer);
                WritePrecautionsData(writer);
            });
        }
    }
}
