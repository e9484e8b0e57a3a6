/*
 * Builds DXF geometry for each visible rib item whose ItemCode is 190. Each item gets a closed
 * sixteen-segment star between two rings of points, a surrounding circle, and a three-line figure
 * joining the star to a point placed along the item's segment. All points are turned by the
 * segment's RotationAngle, so the symbol follows the rib's direction. Every shape goes through
 * ExportSchemaToDxfTask with the shared Geolocation service and the given layer name, and all of
 * them are gathered into one DxfEntities result.
 */
using BRASAREX.CadIntegration.Utilities;
using BRASAREX.Dxf;
using BRASAREX.WelmeRen.Common;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.CadIntegration.Entities.Combine
{
    public class DxfMiningCombine
    {
        protected static readonly IGeolocationService Geolocation = IoC.Geolocation;
        protected static readonly double _outerRadius = 10;
        protected static readonly double _outerImageRadius = 7;
        protected static readonly double _innerImageRadius = 4.5;

        public static DxfEntities DrawCombine(string layerName)
        {
            var combines = IoC.Scene.RibItems()
                .Where(w => w.ItemCode == 190 && w.IsVisible).ToArray();

            var dxfEntities = new DxfEntities();
            foreach (var c in combines)
            {
                // Outer points sit every 45° from the rotation angle on radius 7. Inner points sit
                // on radius 4.5 but start at 22.5°, so each inner point falls halfway between two
                // outer ones.
                var csOuter = new List<Point>();
                var csInner = new List<Point>();
                var startAngle = 0.0;
                var startAngleInner = 22.5;

                for (var i = 0; i < 8; i++)
                {
                    csOuter.Add(DxfUtilities.FindPointOnCircle(c.Location, _outerImageRadius, c.RibSegment.RotationAngle + startAngle));
                    csInner.Add(DxfUtilities.FindPointOnCircle(c.Location, _innerImageRadius, c.RibSegment.RotationAngle + startAngleInner));
                    startAngle += 45;
                    startAngleInner += 45;
                }

                for (var i = 0; i < csOuter.Count; i++)
                {
                    dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                        csOuter[i], csInner[i], layerName, c.Layer.Elevation, 0));

                    // The last inner point joins back to csOuter[0], which closes the star;
                    // without this branch the index i + 1 would run past the end of the list.
                    if (i < csOuter.Count - 1)
                    {
                        dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                        csInner[i], csOuter[i + 1], layerName, c.Layer.Elevation, 0));
                    }
                    else
                    {
                        dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                        csInner[i], csOuter[0], layerName, c.Layer.Elevation, 0));
                    }
                }

                // The circle takes its elevation from the segment's FromNode, while the lines use
                // the layer elevation.
                var pointModel =
                    new RibPointDXFModel { Coordinates = c.Location, Elevation = c.RibSegment.FromNode.Elevation };

                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareCircle(Geolocation,
                    pointModel, _outerRadius, layerName));

                var textCombine = 9;
                // The constant equals π/8 radians (22.5°), so p ≈ 4.5 × 0.383 ≈ 1.72. csInner[1]
                // and csInner[2] lie at rotation + 67.5° and + 112.5°. They are joined to the two
                // points found from centerPointCombine with offset p, and those two points are
                // then joined to each other.
                var p = _innerImageRadius * System.Math.Sin(0.39269908169872414);
                var startPoint = csInner[1];

                var centerPointCombine = DxfUtilities.FindPointCoordinateOnLine(textCombine, c.Location,
                    c.RibSegment.ToNode.Location);

                var point1 = DxfUtilities.GetRibPointByPointAndAngle(centerPointCombine,
                    p, c.RibSegment.RotationAngle, RibDxfPointTypes.RightTop);

                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation,
                    startPoint, point1, layerName, c.Layer.Elevation, 0));

                startPoint = csInner[2];

                var endLastPoint = DxfUtilities.GetRibPointByPointAndAngle(centerPointCombine,
                    p, c.RibSegment.RotationAngle, RibDxfPointTypes.RightBottom);

                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation, startPoint,
                    endLastPoint,
                    layerName, c.Layer.Elevation, 0));

                dxfEntities.AddEntity(ExportSchemaToDxfTask.PrepareLine(Geolocation, point1,
                    endLastPoint,
                    layerName, c.Layer.Elevation, 0));
            }

            return dxfEntities;
        }
    }
}
