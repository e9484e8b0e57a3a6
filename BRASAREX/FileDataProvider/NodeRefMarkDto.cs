/*
 * Stores one reference mark of a node and maps it to a refMark element. A mark has a planar
 * position, an elevation, an optional rib id and segment index, and an offset along the segment.
 * Elevation comes from the z attribute. When reading it fails with an ArgumentException, it falls
 * back to the elevation passed to the constructor, which NodeDto sets to the owning node's Z.
 */
using System;
using System.Globalization;
using System.Xml;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FileDataProvider
{
    internal class NodeRefMarkDto : DataTransferObject
    {
        public const string XmlTag = "refMark";
        public const string XAttribute = "x";
        public const string YAttribute = "y";
        public const string ZAttribute = "z";
        public const string RibIdAttribute = "ribId";
        public const string SegmentIndexAttribute = "segmentIndex";
        public const string SegmentOffsetAttribute = "segmentOffset";

        /// <summary>
        /// This is the fallback elevation, fixed at construction. It defaults to 0 when no value is
        /// passed.
        /// </summary>
        private readonly double _nodeElevation;

        public double X { get; set; }

        public double Y { get; set; }

        public double Elevation { get; set; }

        public Guid? RibId { get; set; }

        public int? SegmentIndex { get; set; }

        public double SegmentOffset { get; set; }

        public NodeRefMarkDto(double nodeElevation = 0) => _nodeElevation = nodeElevation;

        public override void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

            XmlHelper.ReadXmlTag(reader, () =>
            {
                X = XmlHelper.ReadDoubleAttribute(reader, XAttribute, true) ?? 0;
                Y = XmlHelper.ReadDoubleAttribute(reader, YAttribute, true) ?? 0;
                // The rib id and segment index stay null when absent, and WriteXml omits them when
                // null, so their absence survives a round trip.
                RibId = XmlHelper.ReadGuidAttribute(reader, RibIdAttribute, false);
                SegmentIndex = XmlHelper.ReadIntAttribute(reader, SegmentIndexAttribute, false);
                // A missing segment offset gives 0.0.
                SegmentOffset = XmlHelper.ReadDoubleAttribute(reader, SegmentOffsetAttribute, false) ?? 0.0;
                // Only an ArgumentException from the z read is caught, and any other failure
                // propagates. For example, with a node Z of 12.5 and no z attribute, Elevation
                // becomes 12.5.
                try
                {
                    Elevation = XmlHelper.ReadDoubleAttribute(reader, ZAttribute, true) ?? 0;
                }
                catch (ArgumentException)
                {
                    Elevation = _nodeElevation;  // elevation might be missing in old file versions
                }
            }, null);
        }

        public override void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

            XmlHelper.WriteXmlTag(writer, XmlTag, () =>
            {
                writer.WriteAttributeString(XAttribute, X.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString(YAttribute, Y.ToString(CultureInfo.InvariantCulture));
                // z is always written, so a mark that is written and read back keeps its own
                // elevation rather than the node's.
                writer.WriteAttributeString(ZAttribute, Elevation.ToString(CultureInfo.InvariantCulture));

                // ToString on the nullable Guid yields the Guid's text, and it runs only when a
                // value is present.
                if (RibId.HasValue) { writer.WriteAttributeString(RibIdAttribute, RibId.ToString()); }

                if (SegmentIndex.HasValue)
                {
                    writer.WriteAttributeString(SegmentIndexAttribute, SegmentIndex.Value.ToString(CultureInfo.InvariantCulture));
                }

                // The segment offset is always written, including 0 when it was never set.
                writer.WriteAttributeString(SegmentOffsetAttribute, SegmentOffset.ToString(CultureInfo.InvariantCulture));
            });
        }
    }
}
