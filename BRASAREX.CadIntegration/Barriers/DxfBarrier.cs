/*
 * Turns a barrier rib item into DXF entities. PrepareBarrierImage picks a drawing class by
 * BarrierCode, and the helpers here supply those classes with the barrier's corner points and with
 * geolocated lines and arcs. PrepareBorderPoints stores its results in static properties, so they
 * are shared by every instance and hold only the item passed last. Any code that reads them must
 * first call PrepareBorderPoints for the same item. Lines and arcs are built through
 * ExportSchemaToDxfTask using the shared geolocation service.
 */
using System.Windows;
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration.Barriers
{
    /// <summary>
    /// Перемычка на чертеже DXF: углы её прямоугольника поперёк выработки (внутренние - на
    /// стенках, внешние - за стенками) и отрисовка по коду шаблона.
    /// </summary>
    public class DxfBarrier
    {
        /// <summary>
        /// Полуширина перемычки вдоль выработки и выступ за стенки.
        /// </summary>
        protected const double WeightBarrier = 2;

        /// <summary>
        /// Only the codes listed in PrepareBarrierImage get their own drawing; any other value,
        /// zero included, is drawn by DxfBarrier8.
        /// </summary>
        public int BarrierCode { get; set; }

        protected static IGeolocationService Geolocation => IoC.Geolocation;

        protected static double RibThickness { get; private set; }

        protected static Point LeftCenterPoint { get; private set; }
        protected static Point RightCenterPoint { get; private set; }
        protected static Point LeftOuterTopPoint { get; private set; }
        protected static Point LeftOuterBottomPoint { get; private set; }
        protected static Point LeftInnerTopPoint { get; private set; }
        protected static Point LeftInnerBottomPoint { get; private set; }
        protected static Point RightOuterTopPoint { get; private set; }
        protected static Point RightOuterBottomPoint { get; private set; }
        protected static Point RightInnerTopPoint { get; private set; }
        protected static Point RightInnerBottomPoint { get; private set; }

        /// <summary>
        /// Контур перемычки; у кодов без своего рисунка - прямоугольник.
        /// </summary>
        public DxfEntities PrepareBarrierImage(IRibItem item, string layerName)
        {
            // The drawing classes are called statically, so this instance contributes only its
            // code. A new code with its own shape needs a case here, or it falls to DxfBarrier8.
            switch (BarrierCode)
            {
                case 9: return DxfBarrier9.DrawBarrier(item, layerName);
                case 40: return DxfBarrier40.DrawBarrier(item, layerName);
                case 72: return DxfBarrier72.DrawBarrier(item, layerName);
                case 93: return DxfBarrier93.DrawBarrier(item, layerName);
                case 97: return DxfBarrier97.DrawBarrier(item, layerName);
                default: return DxfBarrier8.DrawBarrier(item, layerName);
            }
        }

        /// <summary>
        /// Углы для перемычки item: левые - к началу сегмента, правые - к концу.
        /// </summary>
        protected static void PrepareBorderPoints(IRibItem item)
        {
            var segment = item.RibSegment;
            var angle = segment.RotationAngle;
            RibThickness = segment.Rib.Thickness;
            // Both centers start at the item's location: the left one is found toward the
            // segment's from-node and the right one toward its to-node.
            var left = DxfUtilities.FindPointCoordinateOnLine(WeightBarrier, item.Location, segment.FromNode.Location);
            var right = DxfUtilities.FindPointCoordinateOnLine(WeightBarrier, item.Location, segment.ToNode.Location);
            LeftCenterPoint = left;
            RightCenterPoint = right;
            // Inner corners are offset by half the rib thickness, and outer corners by
            // WeightBarrier more. For example, a thickness of 4 gives inner = 2 and outer = 4.
            var inner = RibThickness / 2;
            var outer = inner + WeightBarrier;
            // All eight corners share the segment's rotation angle. The point type chooses the
            // corner, so the left center yields only left corners and the right center only right
            // ones.
            LeftInnerTopPoint = DxfUtilities.GetRibPointByPointAndAngle(left, inner, angle, RibDxfPointTypes.LeftTop);
            LeftInnerBottomPoint = DxfUtilities.GetRibPointByPointAndAngle(left, inner, angle, RibDxfPointTypes.LeftBottom);
            LeftOuterTopPoint = DxfUtilities.GetRibPointByPointAndAngle(left, outer, angle, RibDxfPointTypes.LeftTop);
            LeftOuterBottomPoint = DxfUtilities.GetRibPointByPointAndAngle(left, outer, angle, RibDxfPointTypes.LeftBottom);
            RightInnerTopPoint = DxfUtilities.GetRibPointByPointAndAngle(right, inner, angle, RibDxfPointTypes.RightTop);
            RightInnerBottomPoint = DxfUtilities.GetRibPointByPointAndAngle(right, inner, angle, RibDxfPointTypes.RightBottom);
            RightOuterTopPoint = DxfUtilities.GetRibPointByPointAndAngle(right, outer, angle, RibDxfPointTypes.RightTop);
            RightOuterBottomPoint = DxfUtilities.GetRibPointByPointAndAngle(right, outer, angle, RibDxfPointTypes.RightBottom);
        }

        protected static DxfLine PrepareLine(Point startPoint, Point endPoint, double elevation, string layerName)
        {
            // The argument order differs from ExportSchemaToDxfTask.PrepareLine, which takes the
            // layer before the elevation.
            return ExportSchemaToDxfTask.PrepareLine(Geolocation, startPoint, endPoint, layerName, elevation);
        }

        /// <summary>
        /// Дуга от startAngle до endAngle (углы - как RotationAngle сегмента).
        /// </summary>
        protected static DxfArc PrepareArc(Point center, double elevation, double radius, double startAngle, double endAngle, string layerName)
        {
            // The center and elevation are wrapped in a RibPointDXFModel, the form
            // ExportSchemaToDxfTask.PrepareArc takes.
            return ExportSchemaToDxfTask.PrepareArc(Geolocation, layerName,
                new RibPointDXFModel { Coordinates = center, Elevation = elevation }, radius, startAngle, endAngle, true);
        }
    }
}
