namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using System.Windows.Media;

    /// <summary>
    /// Defines the <see cref="RibStandardSelectionTemplate" />.
    /// </summary>
    internal class RibStandardSelectionTemplate : RibSelectionRenderTemplateBase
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

            // The selection is 1 unit wider than the rib, which is narrower than the hover
            // highlight's 2 units, so the two can be told apart.
            double highlightThickness = rib.Thickness + 1;
            Pen pen = this.RenderCache.Pen(this.RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), highlightThickness, PenLineCap.Round, PenLineCap.Round);

            foreach (IRibSegment segment in rib.Segments)
            {
                // Segments are drawn one by one with round caps, so bends between segments show no
                // notches.
                ctx.DrawLine(pen, segment.FromNode.Location, segment.ToNode.Location);
            }
        }
    }
}
