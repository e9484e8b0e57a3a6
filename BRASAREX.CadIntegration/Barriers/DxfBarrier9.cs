/*
 * Draws a barrier as the same outer four-sided outline as DxfBarrier8 plus a line between the
 * right and left center points, and optionally two solids. The solids fill the strips between the
 * inner and outer corners along the top and bottom, even though no inner lines are drawn, so the
 * filled area's inner edges have no outline. All corners come from the shared static state that
 * PrepareBorderPoints fills, which DrawSolid reads without recomputing.
 */
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;

namespace BRASAREX.CadIntegration.Barriers
{
    /// <summary>
    /// Считает параметры похожие на 8-ю перемычку
    /// </summary>
    /// <remarks>Элая перемычка 9-я</remarks>
    public class DxfBarrier9 : DxfBarrier
    {
        public DxfBarrier9()
        {
        }

        /// <summary>
        /// Calls DrawBarrier first so the corners DrawSolid reads belong to this item; the solids
        /// come after the lines in the result.
        /// </summary>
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

            result.AddEntity(PrepareLine(RightOuterBottomPoint, RightOuterTopPoint, item.Layer.Elevation, layerName));

            result.AddEntity(PrepareLine(LeftOuterTopPoint, LeftOuterBottomPoint, item.Layer.Elevation, layerName));

            result.AddEntity(PrepareLine(RightOuterBottomPoint, LeftOuterBottomPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(RightOuterTopPoint, LeftOuterTopPoint, item.Layer.Elevation, layerName));

            // This fifth line joins the right and left center points; apart from it, the outline
            // matches DxfBarrier8's.
            result.AddEntity(PrepareLine(RightCenterPoint, LeftCenterPoint, item.Layer.Elevation, layerName));

            return result;
        }

        /// <summary>
        /// Called alone, it fills corners from whatever item was last prepared; every vertex sits
        /// at the layer's elevation.
        /// </summary>
        public static IEnumerable<DxfEntity> DrawSolid(IRibItem item, string layerName)
        {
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
