/*
 * Draws each visible rib item with ItemCode 18 as two concentric circles and an arrowhead. All
 * sizes are the item's Scale times _legacyScale, and everything is placed at the layer elevation.
 */
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Linq;
using System.Windows;

namespace BRASAREX.CadIntegration.Entities.Fans
{
    public class DxfStandardFans : DxfFans
    {
        private static readonly double _fanInnerRadius = 2.5;
        private static readonly double _fanArrowheadOffset = 15;

        public static DxfEntities DrawStandardFans(string layerName)
        {
            var standardFans = IoC.Scene.RibItems()
                .Where(w => w.ItemCode == 18 && w.IsVisible).ToArray();

            var dxfEntities = new DxfEntities();
            foreach (var fan in standardFans)
            {
                // The arrowhead tip lies right of and below the centre, or left of and above it
                // when IsReversed is set. At Scale 1 the factor is 3.024, which gives (X + 45.36,
                // Y − 30.24).
                var pointArrowhead = new Point(
                    fan.Location.X +
                    (fan.IsReversed ? -1 : 1) * _fanArrowheadOffset * fan.Scale * _legacyScale,
                    fan.Location.Y - (fan.IsReversed ? -1 : 1) * _fanOuterRadius * fan.Scale * _legacyScale);

                (Point? cross1, Point? cross2) = DxfUtilities.FindCrossPoints2Circles(
                    fan.Location, _fanOuterRadius * fan.Scale * _legacyScale,
                    pointArrowhead, _fanArrowheadOffset * fan.Scale * _legacyScale);

                // If either crossing is missing, the fan is skipped entirely, circles included.
                if (cross1 != null && cross2 != null)
                {
                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                        cross1.Value, pointArrowhead, layerName, fan.Layer.Elevation, 0));

                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                        cross2.Value, pointArrowhead, layerName, fan.Layer.Elevation, 0));

                    var pointModel =
                        new RibPointDXFModel {Coordinates = fan.Location, Elevation = fan.Layer.Elevation};

                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareCircle(Geolocation,
                        pointModel, _fanOuterRadius * fan.Scale * _legacyScale, layerName));

                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareCircle(Geolocation,
                        pointModel, _fanInnerRadius * fan.Scale * _legacyScale, layerName));
                }
            }

            return dxfEntities;
        }
    }
}
