/*
 * Draws a fixed flame symbol centred on Location and reports a square area for selection and
 * bounds. The static constructor builds three closed, filled outlines once and freezes them for
 * sharing by all instances; Render moves to Location, doubles the scale and paints them, and
 * RenderFire paints them at the caller's current transform. Hit testing and Perimeter use
 * OuterRadius, the same way ExplosionElement does.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public class FireElement : VisualObject
    {
        public const double OuterRadius = 10;
        private static readonly StreamGeometry RedFireGeometry;
        private static readonly StreamGeometry YellowFireGeometry;
        private static readonly StreamGeometry WhiteFireGeometry;

        static FireElement()
        {
            RedFireGeometry = new StreamGeometry();
            YellowFireGeometry = new StreamGeometry();
            WhiteFireGeometry = new StreamGeometry();
            using (StreamGeometryContext ctx = RedFireGeometry.Open())
            {
                ctx.BeginFigure(new Point(6.25, 2.5), true, true);
                // Each outline starts with a half-circle arc between two points level with each
                // other, then straight lines zigzag to a tip on the x = 0 axis, and the closed
                // figure returns to the start; the three outlines use radii 6.25, 4.375 and 2.5.
                ctx.ArcTo(new Point(-6.25, 2.5), new Size(6.25, 6.25), 180, true, SweepDirection.Clockwise, true, true);
                ctx.LineTo(new Point(-4.16, -5), true, true);
                ctx.LineTo(new Point(-3.035, -2.75), true, true);
                // The segment to the tip passes false for smooth join, so the corner there stays
                // sharp while the other joins are smoothed.
                ctx.LineTo(new Point(0, -8.75), true, false);
                ctx.LineTo(new Point(3.035, -3.68), true, true);
                ctx.LineTo(new Point(4.16, -5.93), true, true);
            }
            RedFireGeometry.Freeze();

            using (StreamGeometryContext ctx = YellowFireGeometry.Open())
            {
                ctx.BeginFigure(new Point(4.375, 3.75), true, true);
                ctx.ArcTo(new Point(-4.375, 3.75), new Size(4.375, 4.375), 180, true, SweepDirection.Clockwise, true, true);
                ctx.LineTo(new Point(-2.91, -2.08), true, true);
                ctx.LineTo(new Point(-2.035, -0.33), true, true);
                ctx.LineTo(new Point(0, -5), true, false);
                ctx.LineTo(new Point(2.035, -1.0625), true, true);
                ctx.LineTo(new Point(2.91, -2.8125), true, true);
            }
            YellowFireGeometry.Freeze();

            using (StreamGeometryContext ctx = WhiteFireGeometry.Open())
            {
                ctx.BeginFigure(new Point(2.5, 5.625), true, true);
                ctx.ArcTo(new Point(-2.5, 5.625), new Size(2.5, 2.5), 180, true, SweepDirection.Clockwise, true, true);
                ctx.LineTo(new Point(-1.66, 1.0416), true, true);
                ctx.LineTo(new Point(-1.41, 2.4166), true, true);
                ctx.LineTo(new Point(0, -1.25), true, false);
                ctx.LineTo(new Point(1.41, 1.84375), true, true);
                ctx.LineTo(new Point(1.66, 0.46875), true, true);
            }
            WhiteFireGeometry.Freeze();
        }

        public Point Location { get; set; }

        public static void RenderFire(DrawingContext ctx)
        {
            // Painted largest first so each smaller outline sits on top of the previous one.
            ctx.DrawGeometry(Brushes.Red, null, RedFireGeometry);
            ctx.DrawGeometry(Brushes.Yellow, null, YellowFireGeometry);
            ctx.DrawGeometry(Brushes.White, null, WhiteFireGeometry);
        }

        public override void Render(DrawingContext ctx)
        {
            // Translate before scale: geometry is doubled around (0, 0) and then moved, so the
            // largest arc's radius becomes 12.5 on screen.
            var translateTransform = new TranslateTransform(Location.X, Location.Y);
            translateTransform.Freeze();
            ctx.PushTransform(translateTransform);
            var scaleTransform = new ScaleTransform(2, 2);
            scaleTransform.Freeze();
            ctx.PushTransform(scaleTransform);
            RenderFire(ctx);
            ctx.Pop();
            ctx.Pop();
        }

        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            if (isFullyInside)
            {
                Point location = Location;
                double r = OuterRadius;
                // Location (40, 40) gives the full-containment square Rect(30, 30, 20, 20).
                var elementRect = new Rect(location.X - r, location.Y - r, 2 * r, 2 * r);
                return rect.Contains(elementRect);
            }
            return rect.IntersectsWith(Location, OuterRadius);
        }

        public override Rect Perimeter()
        {
            // Centred on Location, like the hit-test area.
            return new Rect(Location.X - OuterRadius, Location.Y - OuterRadius, 2 * OuterRadius, 2 * OuterRadius);
        }
    }
}
