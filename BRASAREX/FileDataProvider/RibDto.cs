/*
 * Holds one rib's data and converts it to and from a rib XML element. The element holds the scalar
 * attributes, then custom fields, then optional innerNodes and ribItems wrappers whose children
 * RibInnerNodeDto and RibItemDto read and write themselves. The two child lists are private and
 * change only through the add and remove methods and ReadXml; adding ignores duplicates. ReadXml
 * clears both lists first, so a reused instance ends up holding exactly what the element
 * contained.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class RibDto : DataTransferObject
    {
        public const string XmlTag = "rib";

        public const string IdAttribute = "id";
        public const string ThicknessAttribute = "thickness";
        public const string IsReversedAttribute = "isReversed";
        public const string StartNodeIdAttribute = "fromNode";
        public const string EndNodeIdAttribute = "toNode";
        public const string StartDateAttribute = "startDate";
        public const string EndDateAttribute = "endDate";

        public const string InnerNodesTag = "innerNodes";
        public const string RibItemsTag = "ribItems";
        
        /// <summary>
        /// Exposed read-only as InnerNodes; keeping the list private lets AddInnerNode reject
        /// duplicates.
        /// </summary>
        private readonly List<RibInnerNodeDto> _innerNodes = new List<RibInnerNodeDto>();
        private readonly List<RibItemDto> _ribItems = new List<RibItemDto>();

        public RibDto()
        {
            // Starts non-null so ReadXml and WriteXml can use it without a check, though the
            // setter can still replace it.
            CustomFields = new FieldCollection();
        }

        #region Properties

		public Guid Id { get; set; }

        public double Thickness { get; set; }

        public bool IsReversed { get; set; }

        public Guid FromNodeId { get; set; }

        public Guid ToNodeId { get; set; }

        public String StartDate { get; set; }

        public String EndDate { get; set; }

        public FieldCollection CustomFields { get; set; }

        /// <summary>
        /// Returns the live list typed as IEnumerable, so callers see later additions and removals.
        /// </summary>
        public IEnumerable<RibInnerNodeDto> InnerNodes
        {
            get { return _innerNodes; }
        }

        public IEnumerable<RibItemDto> RibItems
        {
            get { return _ribItems; }
        }

        public void AddInnerNode(RibInnerNodeDto innerNode)
        {
            if (innerNode == null)
                throw new ArgumentNullException("innerNode");
            // List.Contains uses the element's Equals, so adding the same instance twice leaves
            // one entry.
            if (!_innerNodes.Contains(innerNode))
                _innerNodes.Add(innerNode);
        }

        public void RemoveInnerNode(RibInnerNodeDto innerNode)
        {
            if (innerNode == null)
                throw new ArgumentNullException("innerNode");
            if (_innerNodes.Contains(innerNode))
                _innerNodes.Remove(innerNode);
        }

        public void AddRibItem(RibItemDto ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            if (!_ribItems.Contains(ribItem))
                _ribItems.Add(ribItem);
        }

        public void RemoveRibItem(RibItemDto ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            if (_ribItems.Contains(ribItem))
                _ribItems.Remove(ribItem);
        }
        #endregion

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // Cleared first so reading into a used instance replaces its children rather than
            // appending to them.
            _innerNodes.Clear();
            _ribItems.Clear();
            XmlHelper.ReadXmlTag(reader, () =>
            {
                Id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true).GetValueOrDefault();
                // A missing thickness reads as 5.
                Thickness = XmlHelper.ReadDoubleAttribute(reader, ThicknessAttribute, true).GetValueOrDefault(5);
                IsReversed = XmlHelper.ReadBoolAttribute(reader, IsReversedAttribute, false).GetValueOrDefault();
                // A missing startDate is filled with CommonUtils.GetFirstMonthDate(). An empty
                // StartDate is omitted by WriteXml, so it reads back as that value, not as empty.
                StartDate = XmlHelper.ReadStringAttribute(reader, StartDateAttribute, false) ?? CommonUtils.GetFirstMonthDate();
                EndDate = XmlHelper.ReadStringAttribute(reader, EndDateAttribute, false) ?? string.Empty;
                FromNodeId = XmlHelper.ReadGuidAttribute(reader, StartNodeIdAttribute, true).GetValueOrDefault();
                ToNodeId = XmlHelper.ReadGuidAttribute(reader, EndNodeIdAttribute, true).GetValueOrDefault();
            }, () =>
            {
                // Custom fields come right after the attributes, then the innerNodes and ribItems
                // wrappers. Each wrapper is optional but must appear in that order, as WriteXml
                // writes them.
                DataTransferObject.ReadCustomFields(reader, CustomFields);
                reader.MoveToContent();
                if (reader.LocalName == InnerNodesTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // Loops while the reader is on a ribNode element, so each
                        // RibInnerNodeDto.ReadXml call must advance the reader for the loop to
                        // end.
                        while (reader.LocalName == "ribNode")
                        {
                            var dto = new RibInnerNodeDto();
                            dto.ReadXml(reader);
                            AddInnerNode(dto);
                        }
                    });
                }
                reader.MoveToContent();
                if (reader.LocalName == RibItemsTag)
                {
                    XmlHelper.ReadXmlTag(reader, null, () =>
                    {
                        // Same rule as the inner-node loop: each RibItemDto.ReadXml must move the
                        // reader past its ribItem element.
                        while (reader.LocalName == "ribItem")
                        {
                            var dto = new RibItemDto();
                            dto.ReadXml(reader);
                            AddRibItem(dto);
                        }
                    });
                }
            });
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            XmlHelper.WriteXmlTag(writer, XmlTag, () =>            {
 					writer.WriteAttributeString(IdAttribute, Id.ToString());
					// InvariantCulture keeps the decimal point, so 2.5 is written as "2.5" under
					// any locale.
					writer.WriteAttributeString(ThicknessAttribute, Thickness.ToString(CultureInfo.InvariantCulture));
                // Only true is written. An absent attribute reads back as false, so the value
                // round-trips.
                if (IsReversed)
                    writer.WriteAttributeString(IsReversedAttribute, IsReversed.ToString(CultureInfo.InvariantCulture));
                if (!string.IsNullOrEmpty(StartDate))
                    writer.WriteAttributeString(StartDateAttribute, StartDate);
                // An empty EndDate is omitted and reads back as an empty string.
                if (!string.IsNullOrEmpty(EndDate))
                    writer.WriteAttributeString(EndDateAttribute, EndDate);
				writer.WriteAttributeString(StartNodeIdAttribute, FromNodeId.ToString());
				writer.WriteAttributeString(EndNodeIdAttribute, ToNodeId.ToString());
                DataTransferObject.WriteCustomFields(writer, CustomFields);

                // Empty lists produce no wrapper element; ReadXml handles this through its
                // element-name checks.
                if (_innerNodes.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, InnerNodesTag, () =>
                    {
                        foreach (var innerNode in _innerNodes)
                            innerNode.WriteXml(writer);
                    });
                }
                if (_ribItems.Count > 0)
                {
                    XmlHelper.WriteXmlTag(writer, RibItemsTag, () =>
                    {
                        foreach (var ribItem in _ribItems)
                            ribItem.WriteXml(writer);
                    });
                }

            });
        }
    }
}
