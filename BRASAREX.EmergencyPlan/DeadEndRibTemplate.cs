/*
 * When the dead-end display mode is on, draws every segment of a rib flagged for dead-end
 * highlighting with a wide, semi-transparent red pen, so the whole rib is outlined.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class DeadEndRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => 1000;
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            if (!Scene.HasDisplayModeEnabled(DisplayDeadEndInoperativeRibsMode.ModeId)) return;
            if (rib.DeadEndRibNeededHighlight)
                 HighlightRib(rib, ctx);
        }

        private void HighlightRib(IRib rib, DrawingContext ctx)
        {
            // The pen is 4 units thicker than the rib, so the red band stays visible around the
            // rib's normal line.
            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(
                    StandardColors.DesignerRed,
                     0.6),
                rib.Thickness + 4,
                PenLineCap.Round,
                PenLineCap.Round);

            var segments = rib.Segments;
            for (int j = segments.Count, i = 0; i < j; i++)
            {
                IRibSegment seg = segments[i];
                ctx.DrawLine(pen, seg.FromNode.Location, seg.ToNode.Location);
            }
        }
    }
}
