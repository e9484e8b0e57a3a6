/*
 * Holds rib outlines for DXF drawing. RibDXFModel lists one RibSegmentDXFModel per segment, and
 * each segment starts with six points: an axis point and two wall corners at each end, offset by
 * half the rib thickness along the segment's rotation. AddOuterCrossPoint later adds points where
 * these walls meet the walls of an adjoining segment. Copy makes deep copies, so a copy can be
 * changed without touching the model it came from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Контур выработки для чертежа DXF: по сегменту - ось и стенки (экранные координаты).
    /// </summary>
    public class RibDXFModel
    {
        public Guid RibId { get; set; }

        public string RibLayerName { get; set; }

        public List<RibSegmentDXFModel> Segments { get; private set; } = new List<RibSegmentDXFModel>();

        public void PrepareSegmentPoints(List<IRibSegment> segments)
        {
            // Replaces the segment list rather than appending to it, keeping the order of the
            // given segments.
            Segments = segments.Select(s => new RibSegmentDXFModel(s)).ToList();
        }

        /// <summary>
        /// Segments and their points are copied, so changes to the copy leave this model unchanged.
        /// </summary>
        public RibDXFModel Copy()
        {
            return new RibDXFModel
            {
                RibId = RibId,
                RibLayerName = RibLayerName,
                Segments = Segments.Select(s => s.Copy()).ToList()
            };
        }
    }

    /// <summary>
    /// Сегмент выработки: точки оси (LeftCenter, RightCenter), углы стенок на ширине выработки,
    /// точки пересечения со стенками примыкающих выработок и с кружками узлов.
    /// </summary>
    public class RibSegmentDXFModel
    {
        public RibSegmentDXFModel(IRibSegment segment)
        {
            SegmentIndex = segment.Index;
            IsFirst = segment.IsFirst;
            IsLast = segment.IsLast;
            Thickness = segment.Rib.Thickness;
            RotationAngle = segment.RotationAngle;
            // The node circle is the FromNode's for a first segment and the ToNode's otherwise. A
            // single segment counts as first, so it uses the FromNode.
            NodeCircleRadius = (segment.IsFirst ? segment.FromNode : segment.ToNode).Radius;
            // Thickness and RotationAngle are set above because AddPoint reads them. FromNode
            // yields the Left points and ToNode the Right points.
            AddPoint(segment.FromNode, RibDxfPointTypes.LeftCenter, RibDxfPointTypes.LeftTop, RibDxfPointTypes.LeftBottom);
            AddPoint(segment.ToNode, RibDxfPointTypes.RightCenter, RibDxfPointTypes.RightTop, RibDxfPointTypes.RightBottom);
        }

        /// <summary>
        /// Used only by Copy, which fills every property itself.
        /// </summary>
        private RibSegmentDXFModel()
        {
        }

        public int SegmentIndex { get; private set; }
        public bool IsFirst { get; private set; }
        public bool IsLast { get; private set; }
        public double Thickness { get; private set; }
        public double RotationAngle { get; private set; }
        public double NodeCircleRadius { get; private set; }
        public double PseudoRadius { get; set; }
        public List<RibPointDXFModel> Points { get; private set; } = new List<RibPointDXFModel>();
        public List<RibSegmentDXFModel> FromOuterSegments { get; private set; } = new List<RibSegmentDXFModel>();
        public List<RibSegmentDXFModel> ToOuterSegments { get; private set; } = new List<RibSegmentDXFModel>();

        private void AddPoint(IRibNode node, RibDxfPointTypes center, RibDxfPointTypes top, RibDxfPointTypes bottom)
        {
            foreach (var pointType in new[] { center, top, bottom })
            {
                Points.Add(new RibPointDXFModel
                {
                    Coordinates = DxfUtilities.GetRibPointByPointAndAngle(node.Location, Thickness / 2, RotationAngle, pointType),
                    Elevation = node.Elevation,
                    PointType = pointType
                });
            }
        }

        private RibPointDXFModel Point(RibDxfPointTypes pointType)
        {
            // Returns null when no point of that type exists yet.
            return Points.FirstOrDefault(p => p.PointType == pointType);
        }

        /// <summary>
        /// Точки, где стенки сегмента встречают стенки примыкающего сегмента: у начала (atStart) или
        /// у конца; из нескольких пересечений на стенке берётся самое далёкое от узла.
        /// </summary>
        public void AddOuterCrossPoint(RibSegmentDXFModel outerSegment, bool atStart)
        {
            // Each wall of this segment is tested against both walls, top and bottom, of the outer
            // segment.
            var outerLines = new[]
            {
                (outerSegment.Point(RibDxfPointTypes.LeftTop), outerSegment.Point(RibDxfPointTypes.RightTop)),
                (outerSegment.Point(RibDxfPointTypes.LeftBottom), outerSegment.Point(RibDxfPointTypes.RightBottom))
            };
            AddCrossPoint(RibDxfPointTypes.LeftTop, RibDxfPointTypes.RightTop, atStart ? RibDxfPointTypes.LeftTopCrossPoint : RibDxfPointTypes.RightTopCrossPoint, atStart, outerLines);
            AddCrossPoint(RibDxfPointTypes.LeftBottom, RibDxfPointTypes.RightBottom, atStart ? RibDxfPointTypes.LeftBottomCrossPoint : RibDxfPointTypes.RightBottomCrossPoint, atStart, outerLines);
        }

        private void AddCrossPoint(RibDxfPointTypes startType, RibDxfPointTypes endType, RibDxfPointTypes crossType, bool atStart,
            (RibPointDXFModel, RibPointDXFModel)[] outerLines)
        {
            // The wall is measured from its end at the node, so at the start it runs left to right
            // and at the end it runs right to left.
            var start = atStart ? Point(startType) : Point(endType);
            var end = atStart ? Point(endType) : Point(startType);
            var wall = end.Coordinates - start.Coordinates;
            var best = Point(crossType);
            // With no earlier cross point the threshold is -1, so even t = 0 is accepted. A cross
            // point left by an earlier outer segment must be beaten, so the farthest crossing over
            // all outer segments wins.
            var bestDistance = best == null ? -1 : (best.Coordinates - start.Coordinates).Length;
            foreach (var (outerStart, outerEnd) in outerLines)
            {
                var outer = outerEnd.Coordinates - outerStart.Coordinates;
                var cross = Vector.CrossProduct(wall, outer);
                // Parallel walls have a zero cross product and never cross.
                if (Math.Abs(cross) < 1e-9)
                    continue;

                // Доля стенки от её конца у узла до пересечения.
                var t = Vector.CrossProduct(outerStart.Coordinates - start.Coordinates, outer) / cross;
                // Only t is bounded, so the outer wall counts as an infinite line. Example: for a
                // wall from (0,0) to (10,0) and an outer wall from (4,-1) to (4,1), cross is 10*2
                // = 20 and the numerator is (4,-1)×(0,2) = 8. That gives t = 0.4 and the point
                // (4,0) at distance 4.
                if (t < 0 || t > 1 || t * wall.Length <= bestDistance)
                    continue;

                bestDistance = t * wall.Length;
                // The previous best point, if there is one, is replaced, so a segment keeps at
                // most one cross point of each type.
                Points.Remove(best);
                best = new RibPointDXFModel
                {
                    Coordinates = start.Coordinates + wall * t,
                    Elevation = start.Elevation,
                    PointType = crossType
                };
                Points.Add(best);
            }
        }

        public RibSegmentDXFModel Copy()
        {
            // Outer segment lists are copied recursively along with the points.
            return new RibSegmentDXFModel
            {
                SegmentIndex = SegmentIndex,
                IsFirst = IsFirst,
                IsLast = IsLast,
                Thickness = Thickness,
                RotationAngle = RotationAngle,
                NodeCircleRadius = NodeCircleRadius,
                PseudoRadius = PseudoRadius,
                Points = Points.Select(p => new RibPointDXFModel { Coordinates = p.Coordinates, Elevation = p.Elevation, PointType = p.PointType }).ToList(),
                FromOuterSegments = FromOuterSegments.Select(s => s.Copy()).ToList(),
                ToOuterSegments = ToOuterSegments.Select(s => s.Copy()).ToList()
            };
        }
    }
}
