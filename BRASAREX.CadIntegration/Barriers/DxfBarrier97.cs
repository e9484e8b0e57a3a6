/*
 * Builds the DXF entities for a barrier drawn along a rib item: six outline lines plus one angled
 * line on one layer, and two filled quads on a separate layer. As in DxfBarrier93, DrawBarrier
 * prepares the inherited corner points and DrawSolid reuses them without preparing them again.
 * DrawBarrierWithSolid therefore calls DrawBarrier first, and calling DrawSolid alone relies on an
 * earlier preparation for the same item. There is no option to skip a line, and no line is placed
 * using the segment's nodes.
 */
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;

namespace BRASAREX.CadIntegration.Barriers
{
    public class DxfBarrier97 : DxfBarrier
    {
        public static DxfEntities DrawBarrierWithSolid(IRibItem item, string layerName, string solidLayerName)
        {
            var ribDxfEntities = DrawBarrier(item, layerName);

            ribDxfEntities.AddRangeEntity(DrawSolid(item, solidLayerName));

            return ribDxfEntities;
        }

        public static DxfEntities DrawBarrier(IRibItem item, string layerName)
        {
            // Sets up the inherited corner points that every line below and DrawSolid read.
            PrepareBorderPoints(item);

            var ribDxfEntities = new DxfEntities();

            // Draws the top and bottom outer edges, then inner-to-outer connectors at both ends,
            // top and bottom. No right outer edge line is drawn here.
            ribDxfEntities.AddEntity(PrepareLine(LeftOuterTopPoint, RightOuterTopPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftOuterBottomPoint, RightOuterBottomPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftInnerTopPoint, LeftOuterTopPoint, item.Layer.Elevation, layerName));
            ribDxfEntities.AddEntity(PrepareLine(RightInnerTopPoint, RightOuterTopPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(LeftInnerBottomPoint, LeftOuterBottomPoint, item.Layer.Elevation,
                layerName));
            ribDxfEntities.AddEntity(PrepareLine(RightInnerBottomPoint, RightOuterBottomPoint, item.Layer.Elevation,
                layerName));

            // The end point of the extra line comes from the right inner bottom point,
            // RibThickness, and the segment's rotation angle minus 135. For example, a rotation of
            // 90 passes -45. RibDxfPointTypes.LeftBottom is passed as the point type.
            var pointRightBottomAt135 =
                Utilities.DxfUtilities.GetRibPointByPointAndAngle(RightInnerBottomPoint, RibThickness,
                    item.RibSegment.RotationAngle - 135,
                    RibDxfPointTypes.LeftBottom);

            ribDxfEntities.AddEntity(PrepareLine(RightInnerBottomPoint, pointRightBottomAt135, item.Layer.Elevation,
                layerName));

            return ribDxfEntities;
        }

        /// <summary>
        /// Produces the same top and bottom quads as DxfBarrier93, each at the layer elevation and
        /// using points read without preparing them again.
        /// </summary>
        public static IEnumerable<DxfEntity> DrawSolid(IRibItem item, string layerName)
        {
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
