/*
 * Decides whether a rib segment is dangerous for overturning. When that display mode is on, it
 * draws each such segment with a wide, semi-transparent red line.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class DangerousOverturningRibTemplate : RibPostRenderTemplateBase
    {
        private const double MinQ = 0.1;
        private const double MaxAngle = 90;

        public override double OrderIndex => 1000;
        public static bool RibSegmentIsDangerousOverturning(IRibSegment segment)
        {
            if (segment == null) throw new ArgumentNullException(nameof(segment));
            double q = segment.Rib.Q;
            // Flows with an absolute Q below 0.1 never count, so a zero Q never reaches the
            // direction check below.
            if (Math.Abs(q).CompareTo(MinQ) < 0) return false;
            double angle = Math.Abs(segment.Dip);
            // Only dips between the configured minimum angle and 90 degrees inclusive count, and
            // the sign of the dip is ignored.
            if (angle.CompareTo(PositionOptions.Default.FireResistanceAnalysisMinRibAngle) < 0 || angle.CompareTo(MaxAngle) > 0) return false;
            IRibNode fromNode = segment.FromNode;
            IRibNode toNode = segment.ToNode;
            IRibNode lowerNode = fromNode.Elevation.CompareTo(toNode.Elevation) < 0 ? fromNode : toNode;

            // Because && binds tighter than ||, this is true when the lower node is FromNode and Q
            // is not positive, or when it is ToNode and Q is not negative. When the two elevations
            // are equal, ToNode counts as the lower node. For example, FromNode at 10, ToNode at 5
            // and Q = 2 returns true.
            return lowerNode.Id == fromNode.Id && q.CompareTo(0) <= 0 || lowerNode.Id == toNode.Id && q.CompareTo(0) >= 0;
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!Scene.HasDisplayModeEnabled(DisplayDangerousOverturningRibsMode.ModeId)) return;

            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.6),
                rib.Thickness + 4,
                PenLineCap.Round,
                PenLineCap.Round);

            foreach (IRibSegment segment in rib.Segments)
                if (RibSegmentIsDangerousOverturning(segment))
                    ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
        }
    }
}
