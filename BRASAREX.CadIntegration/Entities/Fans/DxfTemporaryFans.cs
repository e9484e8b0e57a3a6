/*
 * Draws each visible rib item with ItemCode 16 or 41 as a circle crossed by two diameters. For
 * code 41 it also adds a three-line figure running from the circle toward a point along the item's
 * segment. Sizes are the item's Scale times _legacyScale, and all angles are offset from the
 * segment's RotationAngle.
 */
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;

namespace BRASAREX.CadIntegration.Entities.Fans
{
    public class DxfTemporaryFans : DxfFans
    {
        /// <summary>
        /// Within this class the name refers to this radius of 5, not the base's 10. At Scale 1 the
        /// drawn radius is 5 × 3.024 = 15.12.
        /// </summary>
        private static readonly double _fanOuterRadius = 5;

        public static DxfEntities DrawTemporaryFans(string layerName)
        {
            var dxfEntities = new DxfEntities();
            var temporaryFans = IoC.Scene.RibItems()
                .Where(w => (w.ItemCode == 16 || w.ItemCode == 41) && w.IsVisible).ToArray();

            foreach (var fan in temporaryFans)
            {
                var duct = fan.ItemCode == 41;
                var radius = _fanOuterRadius * fan.Scale * _legacyScale;
                // The circle uses the FromNode elevation; the lines use the layer elevation.
                var pointModel =
                    new RibPointDXFModel {Coordinates = fan.Location, Elevation = fan.RibSegment.FromNode.Elevation};

                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareCircle(Geolocation,
                    pointModel, radius, layerName));

                // Diameters at +45° and +135°, each end point 180° from its start, form an X
                // through the circle.
                var angle = fan.RibSegment.RotationAngle + 45;
                var startPoint = DxfUtilities.FindPointOnCircle(fan.Location, radius, angle);
                var endPoint = DxfUtilities.FindPointOnCircle(fan.Location, radius, angle + 180);
                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation, startPoint, endPoint,
                    layerName, fan.Layer.Elevation, 0));

                angle = fan.RibSegment.RotationAngle + 135;
                startPoint = DxfUtilities.FindPointOnCircle(fan.Location, radius, angle);
                endPoint = DxfUtilities.FindPointOnCircle(fan.Location, radius, angle + 180);
                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation, startPoint, endPoint,
                    layerName, fan.Layer.Elevation, 0));

                if (duct)
                {
                    var textDuct = 12;
                    // The constant equals 25° in radians, so p = radius × sin 25°, about 6.39 at
                    // Scale 1. The start points at +65° and +115° lie 25° either side of +90°.
                    var p = radius * Math.Sin(0.4363323129985824);
                    startPoint = DxfUtilities.FindPointOnCircle(fan.Location, radius, fan.RibSegment.RotationAngle + 65);

                    // Both end points are taken from centerPointDuct with offset p, one RightTop
                    // and one RightBottom, and the last line joins them to close the figure.
                    var centerPointDuct = DxfUtilities.FindPointCoordinateOnLine(textDuct, fan.Location,
                        fan.RibSegment.ToNode.Location);

                    endPoint = DxfUtilities.GetRibPointByPointAndAngle(centerPointDuct,
                        p, fan.RibSegment.RotationAngle, RibDxfPointTypes.RightTop);

                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                        startPoint, endPoint, layerName, fan.Layer.Elevation, 0));

                    startPoint = DxfUtilities.FindPointOnCircle(fan.Location, radius, fan.RibSegment.RotationAngle + 115);

                    var endLastPoint = DxfUtilities.GetRibPointByPointAndAngle(centerPointDuct,
                        p, fan.RibSegment.RotationAngle, RibDxfPointTypes.RightBottom);

                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation, startPoint,
                        endLastPoint,
                        layerName, fan.Layer.Elevation, 0));

                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation, endPoint,
                        endLastPoint,
                        layerName, fan.Layer.Elevation, 0));
                }
            }

            return dxfEntities;
        }
    }
}
