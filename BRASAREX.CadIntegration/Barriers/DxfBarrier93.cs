/*
 * Builds the DXF entities for a barrier drawn along a rib item: outline lines on one layer, an
 * optional extra line placed using the segment's nodes, and two filled quads on a separate layer.
 * DrawBarrier calls the inherited PrepareBorderPoints for the item and then reads the inherited
 * corner point members. DrawSolid reads the same members without preparing them, so it depends on
 * an earlier DrawBarrier call for the same item. DrawBarrierWithSolid runs the two in that order.
 */
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.CadIntegration.Barriers
{
    public class DxfBarrier93 : DxfBarrier
    {
        /// <summary>
        /// The outline entities come first in the returned collection and the solids are appended
        /// after them. Calling DrawBarrier first also ensures the border points DrawSolid reads
        /// belong to this item.
        /// </summary>
        public static DxfEntities DrawBarrierWithSolid(IRibItem item, string layerName, string solidLayerName, bool withoutCenterLine = false)
        {
            var ribDxfEntities = DrawBarrier(item, layerName, withoutCenterLine);

            ribDxfEntities.AddRangeEntity(DrawSolid(item, solidLayerName));

            return ribDxfEntities;
        }

        public static DxfEntities DrawBarrier(IRibItem item, string layerName, bool withoutCenterLine = false)
        {
            // This must run before any corner point is read below, because every line and the
            // later solids use the points this call leaves for the item.
            PrepareBorderPoints(item);

            var ribDxfEntities = new DxfEntities();

            // Five outline lines are drawn: the right outer edge, the top and bottom outer edges,
            // and connectors at the left end from each inner point to its outer point. No
            // connectors are drawn at the right end.
            ribDxfEntities.AddEntity(PrepareLine(RightOuterBottomPoint, RightOuterTopPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftOuterTopPoint, RightOuterTopPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftOuterBottomPoint, RightOuterBottomPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftInnerTopPoint, LeftOuterTopPoint, item.Layer.Elevation, layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftInnerBottomPoint, LeftOuterBottomPoint, item.Layer.Elevation,
                layerName));

            // When withoutCenterLine is true, only the five outline lines are returned and no
            // extra line is computed.
            if (withoutCenterLine)
            {
                return ribDxfEntities;
            }

            // FindPointCoordinateOnLine gets WeightBarrier, item.Location and the FromNode
            // location for the first point, then WeightBarrier plus 3, that first point and the
            // ToNode location for the second. For example, a WeightBarrier of 2 passes 2, then 5.
            var thicknessInMeters = 3;
            var headTopPoint =
                CadIntegration.Utilities.DxfUtilities.FindPointCoordinateOnLine(WeightBarrier, item.Location,
                    item.RibSegment.FromNode.Location);
            var headBottomPoint =
                CadIntegration.Utilities.DxfUtilities.FindPointCoordinateOnLine(WeightBarrier + thicknessInMeters,
                    headTopPoint, item.RibSegment.ToNode.Location);
            ribDxfEntities.AddEntity(PrepareLine(headTopPoint, headBottomPoint, item.Layer.Elevation, layerName));
            return ribDxfEntities;
        }

        /// <summary>
        /// Returns exactly two entities, a top quad and a bottom quad, each built from four corner
        /// points at the layer elevation. It does not call PrepareBorderPoints, so the points are
        /// whatever the last preparation left.
        /// </summary>
        public static IEnumerable<DxfEntity> DrawSolid(IRibItem item, string layerName)
        {
            // Both lists use the order left inner, right inner, left outer, right outer; keep the
            // two lists in matching order when changing either.
            var solidCoordinates =
                new List<DxfSimplePoint>
                {
                    new DxfSimplePoint
                    {
                        Elevation = item.Layer.Elevation, X = LeftInnerTopPoint.X, Y = LeftInnerTopPoint.Y
                    },
                    new DxfSimplePoint
                    {
                        Elevation = item.Layer.Elevation, X = RightInnerTopPoint.X, Y = RightInnerTopPoint.Y
                    },
                    new DxfSimplePoint {Elevation = item.Layer.Elevation, X = LeftOuterTopPoint.X, Y = LeftOuterTopPoint.Y},
                    new DxfSimplePoint
                        {Elevation = item.Layer.Elevation, X = RightOuterTopPoint.X, Y = RightOuterTopPoint.Y},
                };
            var topSolid = ExportSchemaToDxfTask.PrepareSolid(Geolocation, solidCoordinates, layerName);

            solidCoordinates =
                new List<DxfSimplePoint>
                {
                    new DxfSimplePoint
                    {
                        Elevation = item.Layer.Elevation, X = LeftInnerBottomPoint.X, Y = LeftInnerBottomPoint.Y
                    },
                    new DxfSimplePoint
                    {
                        Elevation = item.Layer.Elevation, X = RightInnerBottomPoint.X, Y = RightInnerBottomPoint.Y
                    },
                    new DxfSimplePoint
                        {Elevation = item.Layer.Elevation, X = LeftOuterBottomPoint.X, Y = LeftOuterBottomPoint.Y},
                    new DxfSimplePoint
                        {Elevation = item.Layer.Elevation, X = RightOuterBottomPoint.X, Y = RightOuterBottomPoint.Y},
                };
            var bottomSolid = ExportSchemaToDxfTask.PrepareSolid(Geolocation, solidCoordinates, layerName);

            return new List<DxfEntity> {topSolid, bottomSolid};
        }
    }
}
