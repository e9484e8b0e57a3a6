/*
 * When the emergency-plan mode is on and critical heat power display is enabled, paints the
 * burning stretch of a rib in semi-transparent dark orange. The fire is given as start and end
 * fractions of the rib's screen length. The rib is walked segment by segment, accumulating screen
 * length, and only the part of each segment that overlaps that range is drawn.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal sealed class FiredRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => 8;
        private bool FireIsActive()
        {
            return Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId) && ErPlan.DisplayFindingCriticalHeatPower;
        }
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!FireIsActive()) return;

            double startFire = RibProperties.FireStart(rib);
            double endFire = RibProperties.FireEnd(rib);

            const double opacity = 0.5;

            // An empty or reversed fire range draws nothing.
            if (startFire >= endFire) return;
            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(Colors.DarkOrange, opacity),
                rib.Thickness + 4,
                PenLineCap.Round,
                PenLineCap.Round);

            double ribLengthOnScreen = rib.ScreenLength();
           
            // A rib with zero screen length would make every fraction below divide by zero.
            if (ribLengthOnScreen < double.Epsilon)
            {
                return;
            }
            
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

                // Segments lying entirely outside the fire range are skipped.
                if (endFire < startBound || startFire > endBound) continue;

                // Converts the overlap back to offsets from FromNode. For example, a rib of length
                // 100 with segments of 40 and 60 and a fire from 0.3 to 0.7 gives offsets 30 to 40
                // on the first segment and 0 to 30 on the second.
                double startFireOnSegment = (Math.Max(startBound, startFire) - startBound) * ribLengthOnScreen / segmentLengthOnScreen;
                double endFireOnSegment = (Math.Min(endBound, endFire) - startBound) * ribLengthOnScreen / segmentLengthOnScreen;
                Point start = segment.FromNode.Location;
                Point end = segment.ToNode.Location;
                Point startPoint = GeometryExtensions.ExtendSegment(start, end, startFireOnSegment * segmentLengthOnScreen);
                Point endPoint = GeometryExtensions.ExtendSegment(start, end, endFireOnSegment * segmentLengthOnScreen);
                ctx.DrawLine(pen, startPoint, endPoint);
            }
        }
    }
}
