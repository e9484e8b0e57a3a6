/*
 * When the impossible-movement display mode is on, draws a wide, semi-transparent red line over
 * every segment of a rib. It does this only for ribs that have an unacceptable temperature or that
 * NotPassableRibTemplate reports as not passable.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class ImpossibleMovementRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => 1000;
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!Scene.HasDisplayModeEnabled(DisplayImpossibleMovementRibsMode.ModeId)) return;
            // Either condition on its own highlights the rib; the rib is left alone only when both
            // are false.
            if (!ViewGroupExitTimeAlgorithm.HasUnacceptableTemperature(rib) && !NotPassableRibTemplate.RibIsNotPassable(rib)) return;
            Pen pen = RenderCache.Pen(
                RenderCache.SolidColorBrush(
                    StandardColors.DesignerRed,
                     0.6),
                rib.Thickness + 4,
                PenLineCap.Round,
                PenLineCap.Round);

            foreach (var segment in rib.Segments)
            {
                ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
            }
        }
    }
}
