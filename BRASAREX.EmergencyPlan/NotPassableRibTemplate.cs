/*
 * Holds the not-passable rule for ribs, which the search and the impossible-movement highlight
 * also use. When either the not-passable or the smoke-movement display mode is on, it draws a
 * wide, semi-transparent red line over such ribs.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class NotPassableRibTemplate : RibPostRenderTemplateBase
    {
        public override double OrderIndex => 1000;

        public static bool RibIsNotPassable(IRib rib)
        {
            if (rib ==  null) throw new ArgumentNullException(nameof(rib));

            // A not-passable flag on the rib itself decides the answer without looking at its
            // items.
            if (RibProperties.IsNotPassable(rib))
            {
                return true;
            }

            // Otherwise one item is enough, but only items that RibItemPathProps applies to are
            // counted. A not-passable item outside that set is ignored.
            if (
               rib.Items.Any(
                   i => RibItemPathProps.IsApplicableFor(i) && RibItemProperties.IsNotPassable(i)))
            {
                return true;
            }

            return false;
        }
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            if (!Scene.HasDisplayModeEnabled(DisplayNotPassableRibsMode.ModeId) && !Scene.HasDisplayModeEnabled(DisplaySmokeMovementRibsMode.ModeId)) return;
            if (!RibIsNotPassable(rib)) return;
                
            var pen = RenderCache.Pen(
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
