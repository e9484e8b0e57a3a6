/*
 * Post-render template that draws a wide red band under each segment of the ribs a subclass
 * enables. Its order is 1000 among the post-render templates.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibWithRedAuraTemplate : RibPostRenderTemplateBase
    {
        protected abstract bool IsEnabled(IRib rib);
        
        public override double OrderIndex => 1000;

        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!IsEnabled(rib)) return;

            // The pen is four units wider than the rib, so a rib of thickness 2 gets a band 6 wide
            // that shows 2 on each side. Round caps close the joints between segments.
            var pen = RenderCache.Pen((Brush)RenderCache.SolidColorBrush(StandardColors.DesignerRed, 0.6),
                rib.Thickness + 4, PenLineCap.Round, PenLineCap.Round);

            var segments = rib.Segments;
            var length = segments.Count;
            // Each segment is drawn on its own, from its FromNode location to its ToNode location.
            for (var i = 0; i < length; i++)
            {
                var segment = segments[i];
                ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
            }
        }
    }
}
