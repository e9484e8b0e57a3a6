/*
 * Draws a barrier as one closed four-sided outline through the four outer corner points and,
 * optionally, a single solid filling the same area. The corners come from PrepareBorderPoints,
 * which stores them in shared static state. DrawSolid only reads them, so DrawBarrier must have
 * run for the same item first, as DrawBarrierWithSolid ensures.
 */
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;

namespace BRASAREX.CadIntegration.Barriers
{
    /// <summary>
    /// Считает параметры для 8-ой перемычки и прямоугольной перемычки
    /// </summary>
    public class DxfBarrier8 : DxfBarrier
    {
        public DxfBarrier8()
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

            // Right side, then left side, then the bottom and top edges; the inner corners are
            // never used here.
            result.AddEntity(PrepareLine(RightOuterBottomPoint, RightOuterTopPoint, item.Layer.Elevation, layerName));

            result.AddEntity(PrepareLine(LeftOuterTopPoint, LeftOuterBottomPoint, item.Layer.Elevation, layerName));

            result.AddEntity(PrepareLine(RightOuterBottomPoint, LeftOuterBottomPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(RightOuterTopPoint, LeftOuterTopPoint, item.Layer.Elevation, layerName));

            return result;
        }

        /// <summary>
        /// Fills the area outlined by DrawBarrier; the corners are listed bottom pair then top
        /// pair, not around the outline, and all sit at the layer's elevation.
        /// </summary>
        public static IEnumerable<DxfEntity> DrawSolid(IRibItem item, string layerName)
        {
            var points = new List<DxfSimplePoint>
            {
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = RightOuterBottomPoint.X, Y = RightOuterBottomPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = LeftOuterBottomPoint.X, Y = LeftOuterBottomPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = RightOuterTopPoint.X, Y = RightOuterTopPoint.Y },
                new DxfSimplePoint { Elevation = item.Layer.Elevation, X = LeftOuterTopPoint.X, Y = LeftOuterTopPoint.Y }
            };
            var newSolid = ExportSchemaToDxfTask.PrepareSolid(Geolocation, points, layerName);
            return new List<DxfEntity> { newSolid };
        }
    }
}
