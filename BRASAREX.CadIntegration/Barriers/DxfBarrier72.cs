/*
 * Draws a barrier variant as two closed four-sided strips, one along the top edge and one along
 * the bottom, each bounded by the inner and outer corner points that PrepareBorderPoints stores in
 * shared static state of the base class. DrawBarrier outlines the strips with lines, and DrawSolid
 * fills the same strips. DrawSolid reads those stored corners without recomputing them, so
 * DrawBarrier must run for the same item first; DrawBarrierWithSolid keeps that order.
 */
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;

namespace BRASAREX.CadIntegration.Barriers
{
    /// <summary>
    /// Считает параметры похожие на 8-ю перемычку
    /// </summary>
    public class DxfBarrier72 : DxfBarrier
    {
        public DxfBarrier72()
        {
        }

        public static DxfEntities DrawBarrierWithSolid(IRibItem item, string layerName, string solidLayerName)
        {
            var result = DrawBarrier(item, layerName);
            result.AddRangeEntity(DrawSolid(item, solidLayerName));
            return result;
        }

        public static DxfEntities DrawBarrier(IRibItem item, string layerName)
        {
            PrepareBorderPoints(item);
            
            var result = new DxfEntities();

            result.AddEntity(PrepareLine(RightOuterBottomPoint, LeftOuterBottomPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(RightOuterTopPoint, LeftOuterTopPoint, item.Layer.Elevation, layerName));

            result.AddEntity(PrepareLine(RightInnerBottomPoint, LeftInnerBottomPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(RightInnerTopPoint, LeftInnerTopPoint, item.Layer.Elevation, layerName));

            // These end lines join inner to outer corners on each side and close the strips: with
            // the two top lines above they form the top strip, and with the two bottom lines they
            // form the bottom strip.
            result.AddEntity(PrepareLine(RightInnerTopPoint, RightOuterTopPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(RightInnerBottomPoint, RightOuterBottomPoint, item.Layer.Elevation, layerName));

            result.AddEntity(PrepareLine(LeftInnerTopPoint, LeftOuterTopPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(LeftInnerBottomPoint, LeftOuterBottomPoint, item.Layer.Elevation, layerName));

            return result;
        }

        /// <summary>
        /// Uses whatever corners were last prepared, so called alone it may fill the outline of a
        /// previously drawn item. Every vertex sits at the layer's elevation.
        /// </summary>
        public static IEnumerable<DxfEntity> DrawSolid(IRibItem item, string layerName)
        {
            // Corners go inner pair first, then outer pair, rather than around the outline; the
            // bottom strip below uses the same order.
            var points = new List<DxfSimplePoint>
            {
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = LeftInnerTopPoint.X, Y = LeftInnerTopPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = RightInnerTopPoint.X, Y = RightInnerTopPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = LeftOuterTopPoint.X, Y = LeftOuterTopPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = RightOuterTopPoint.X, Y = RightOuterTopPoint.Y }
            };
            var newSolid = ExportSchemaToDxfTask.PrepareSolid(Geolocation, points, layerName);

            points = new List<DxfSimplePoint>
            {
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = LeftInnerBottomPoint.X, Y = LeftInnerBottomPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = RightInnerBottomPoint.X, Y = RightInnerBottomPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = LeftOuterBottomPoint.X, Y = LeftOuterBottomPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = RightOuterBottomPoint.X, Y = RightOuterBottomPoint.Y }
            };
            var newSolid2 = ExportSchemaToDxfTask.PrepareSolid(Geolocation, points, layerName);

            return new List<DxfEntity> { newSolid, newSolid2 };
        }
    }
}
