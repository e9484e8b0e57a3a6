/*
 * Whenever a smoke-related display mode is on, paints the smoky stretch of a rib as a thick line.
 * The range comes from either the dynamic smoke values or the accident smoke values and is a pair
 * of fractions of the rib's screen length. The rib is walked segment by segment, as in the fire
 * overlay, and only the overlap on each segment is drawn. The line is red for ribs that count as
 * smoke with accident elimination while the impossible-movement mode is on, and gray otherwise.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class SmokeRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => 6;
        private static bool DynamicSmokeIsShown()
        {
            return IoC.Scene.HasDisplayModeEnabled(DisplayDynamicSmokeMode.ModeId);
        }
        
        private static bool RibSmokeIsShown()
        {
            return IoC.Scene.HasDisplayModeEnabled(DisplayRibSmokeMode.ModeId) ||
                   IoC.Scene.HasDisplayModeEnabled(DisplayImpossibleMovementRibsMode.ModeId) ||
                   IoC.Scene.HasDisplayModeEnabled(DisplaySmokeMovementRibsMode.ModeId);
        }
        
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            if (!DynamicSmokeIsShown() && !RibSmokeIsShown()) return;

            double startSmoke = RibProperties.AccidentSmokeStart(rib);
            double endSmoke = RibProperties.AccidentSmokeEnd(rib);
            // Dynamic smoke takes priority: when its mode is on, it replaces the accident range
            // read above.
            if (DynamicSmokeIsShown())
            {
                startSmoke = RibProperties.SmokeStart(rib);
                endSmoke = RibProperties.SmokeEnd(rib);
            }
            
            // Opacity is 0.7 when transparent smoke is enabled and fully opaque otherwise.
            var opacity = PositionOptions.Default.DrawTransparentSmoke ? 0.7 : 1.0;
            
            // An empty or reversed smoke range draws nothing.
            if (startSmoke >= endSmoke) return;

            Color brushColor;

            if (IoC.Scene.HasDisplayModeEnabled(DisplayImpossibleMovementRibsMode.ModeId) &&
                ViewGroupExitTimeAlgorithm.IsSmokeAndAccidentElimination(rib))
            {
                brushColor = StandardColors.DesignerRed;
            }
            else
            {
                brushColor = Colors.Gray;
            }

            // The pen is five units thicker than the rib, one unit more than the red and orange
            // overlays in this namespace.
            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(brushColor, opacity),
                rib.Thickness + 5,
                PenLineCap.Round,
                PenLineCap.Round);

            double ribLengthOnScreen = rib.ScreenLength();
            // Zero screen length would make the fractions below divide by zero.
            if (ribLengthOnScreen < double.Epsilon) return;

            double segmentStart = 0;

            var segments = rib.Segments;
            for (int j = segments.Count, i = 0; i < j; i++)
            {
                IRibSegment segment = segments[i];
                double segmentLengthOnScreen = segment.ScreenLength();

                if (segmentLengthOnScreen < double.Epsilon) continue;

                double startBound = segmentStart / ribLengthOnScreen;
                double endBound = (segmentStart + segmentLengthOnScreen) / ribLengthOnScreen;

                segmentStart += segmentLengthOnScreen;

                // Segments lying entirely outside the smoke range are skipped.
                if (endSmoke < startBound || startSmoke > endBound) continue;

                // Gives offsets from FromNode in screen units. For example, smoke from 0 to 0.5 on
                // a rib of length 80 with segments of 20 and 60 draws the first segment whole and
                // the second from 0 to 20.
                double startSmokeOnSegment = (Math.Max(startBound, startSmoke) - startBound) * ribLengthOnScreen / segmentLengthOnScreen;
                double endSmokeOnSegment = (Math.Min(endBound, endSmoke) - startBound) * ribLengthOnScreen / segmentLengthOnScreen;
                Point start = segment.FromNode.Location;
                Point end = segment.ToNode.Location;
                var startPoint = GeometryExtensions.ExtendSegment(start, end, startSmokeOnSegment * segmentLengthOnScreen);
                var endPoint = GeometryExtensions.ExtendSegment(start, end, endSmokeOnSegment * segmentLengthOnScreen);
                ctx.DrawLine(pen, startPoint, endPoint);
            }
        }
    }
}
