namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Defines the <see cref="RibDirectionTemplate" />.
    /// </summary>
    internal class RibDirectionTemplate : RibPostRenderTemplateBase
    {
        /// <summary>
        /// arrow mark.
        /// </summary>
        private static readonly StreamGeometry ArrowGeometry;

        /// <summary>
        /// Initializes static members of the <see cref="RibDirectionTemplate"/> class.
        /// </summary>
        static RibDirectionTemplate()
        {
            // The arrow is built once in unit coordinates and shared by all ribs; the render
            // transforms place, scale and turn it for each segment.
            ArrowGeometry = new StreamGeometry();

            using (var c = ArrowGeometry.Open())
            {
                // The triangle spans -0.6 to 1 along Y with its tip at (0, 1), so with no rotation
                // it points along +Y.
                c.BeginFigure(new Point(0.6, -0.6), true, true);
                c.LineTo(new Point(-0.6, -0.6), true, false);
                c.LineTo(new Point(0, 1), true, false);
            }

            // Freezing makes the shared geometry read-only, so it can be reused on every render
            // without change tracking.
            ArrowGeometry.Freeze();
        }

        /// <summary>
        /// Gets the post-render order index (smaller values are rendered first).
        /// </summary>
        public override double OrderIndex => 0;

        /// <summary>
        /// Render to specified drawing context.
        /// </summary>
        /// <param name="rib">Rib to be rendered.</param>
        /// <param name="ctx">Drawing context.</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibDirectionsMode.ModeId))
            {
                return;
            }

            foreach (IRibSegment segment in rib.Segments)
            {
                // Segments shorter than four rib thicknesses get no arrow. For example, at
                // thickness 2 any segment under 8 units is skipped.
                if (segment.Length < (4 * rib.Thickness))
                {
                    continue;
                }

                // translate to the middle of the segment
                var t1 = new TranslateTransform(segment.MiddlePoint.X, segment.MiddlePoint.Y);
                t1.Freeze();
                // The transforms apply in the order they are pushed, so the arrow is rotated
                // first, then scaled, then moved to the midpoint.
                ctx.PushTransform(t1);

                // scale to the rib thickness
                var t2 = new ScaleTransform(rib.Thickness * RibOptions.Default.RibDirectionArrowSize, rib.Thickness * RibOptions.Default.RibDirectionArrowSize);
                t2.Freeze();
                ctx.PushTransform(t2);

                // rotate to the current rib's slope angle
                var t3 = new RotateTransform(segment.RotationAngle);
                t3.Freeze();
                ctx.PushTransform(t3);

                // draw
                if (rib.BorderPen != null && rib.BorderPen.Brush != null)
                {
                    // The arrow takes the border brush and gets a thin white outline; if there is
                    // no border brush, nothing is drawn.
                    ctx.DrawGeometry(rib.BorderPen.Brush, this.RenderCache.Pen(this.RenderCache.SolidColorBrush(Colors.White, 1), 0.1), ArrowGeometry);
                }

                // There are three pops to match the three pushes. They must run even when nothing
                // is drawn, or the next segment would stack its transforms on top of these.
                ctx.Pop();
                ctx.Pop();
                ctx.Pop();
            }
        }
    }
}
