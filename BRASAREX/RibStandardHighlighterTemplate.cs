namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using System.Windows.Media;

    /// <summary>
    /// Defines the <see cref="RibStandardHighlighterTemplate" />.
    /// </summary>
    internal class RibStandardHighlighterTemplate : RibHighlighterRenderTemplateBase
    {
        /// <summary>
        /// Gets the points render priority index (smaller values are rendered first).
        /// </summary>
        public override double PriorityIndex => 0;

        /// <summary>
        /// Render to specified drawing context.
        /// </summary>
        /// <param name="rib">Rib to be rendered.</param>
        /// <param name="ctx">Drawing context.</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            // The highlight is 2 units wider than the rib, so the rib still shows inside it. For
            // example, a 3-unit rib gets a 5-unit highlight.
            double highlightThickness = rib.Thickness + 2;
            Pen pen = this.RenderCache.Pen(this.RenderCache.SolidColorBrush(Colors.DarkGoldenrod, 0.7), highlightThickness, PenLineCap.Round, PenLineCap.Round);
            
            foreach (IRibSegment segment in rib.Segments)
            {
                // Each segment is drawn from node to node. Round caps fill the gaps at the joints
                // between segments.
                ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
            }
        }
    }
}
