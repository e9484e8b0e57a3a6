/*
 * Draws one barrier variant for a rib item as two right-side lines plus a half-circle arc, all at
 * the layer's elevation.
 */
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration.Barriers
{
    /// <summary>
    /// Считает параметры похожие на 8-ю перемычку
    /// </summary>
    public class DxfBarrier40 : DxfBarrier
    {
        public DxfBarrier40()
        {
        }

        public static DxfEntities DrawBarrier(IRibItem item, string layerName)
        {
            PrepareBorderPoints(item);
            
            var result = new DxfEntities();
            result.AddEntity(PrepareLine(RightOuterBottomPoint, RightInnerBottomPoint, item.Layer.Elevation, layerName));
            result.AddEntity(PrepareLine(RightOuterTopPoint, RightInnerTopPoint, item.Layer.Elevation, layerName));
            // Radius is half the rib thickness; thickness 10 and angle 30 give radius 5 and an arc
            // spanning 30 to 210.
            result.AddEntity(PrepareArc(item.Location, item.Layer.Elevation, item.Rib.Thickness/2, item.RibSegment.RotationAngle, item.RibSegment.RotationAngle + 180, layerName));
            return result;
        }
    }
}
