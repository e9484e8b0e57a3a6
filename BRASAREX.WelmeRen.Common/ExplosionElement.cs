/*
 * Draws a fixed explosion symbol centred on Location and reports a square area for selection and
 * bounds. The static constructor builds three closed, filled outlines of quadratic Bézier curves
 * once, nested from largest to smallest, and freezes them so every instance shares the same
 * unchangeable geometry. Render moves the origin to Location, doubles the scale and paints the
 * three outlines in turn, while RenderExplosion paints them at whatever transform the caller has
 * set. IsInside and Perimeter work from OuterRadius rather than from the outlines.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public class ExplosionElement : VisualObject
    {
        /// <summary>
        /// Half the side of the square that IsInside and Perimeter use, in the same units as
        /// Location.
        /// </summary>
        public const double OuterRadius = 10;
        private static readonly StreamGeometry DarkRedExplosionGeometry;
        private static readonly StreamGeometry RedExplosionGeometry;
        private static readonly StreamGeometry OrangeExplosionGeometry;

        static ExplosionElement()
        {
            DarkRedExplosionGeometry = new StreamGeometry();
            RedExplosionGeometry = new StreamGeometry();
            OrangeExplosionGeometry = new StreamGeometry();
            // Each figure starts and ends on the same point and is begun as closed and filled, so
            // the last curve returns to the start and the shape can be painted with a brush.
            using (StreamGeometryContext ctx = DarkRedExplosionGeometry.Open())
            {
                ctx.BeginFigure(new Point(-1.4, 6.2), true, true);
                ctx.QuadraticBezierTo(new Point(0.5, 2.8), new Point(1.5, 6.15), true, true);
                ctx.QuadraticBezierTo(new Point(2, 2), new Point(6, 5.5), true, true);
                ctx.QuadraticBezierTo(new Point(2.2, 1.25), new Point(5.4, 1.15), true, true);
                ctx.QuadraticBezierTo(new Point(2.15, 0.1), new Point(6.25, -2.15), true, true);
                ctx.QuadraticBezierTo(new Point(2, -0.9), new Point(3.1, -4), true, true);
                ctx.QuadraticBezierTo(new Point(1, -1), new Point(0.5, -6.2), true, true);
                ctx.QuadraticBezierTo(new Point(-0.3, -1.1), new Point(-2, -3.9), true, true);
                ctx.QuadraticBezierTo(new Point(-1.45, -1.2), new Point(-6.25, -2), true, true);
                ctx.QuadraticBezierTo(new Point(-2, 0.4), new Point(-4.55, 1.1), true, true);
                ctx.QuadraticBezierTo(new Point(-1.45, 1.15), new Point(-4.54, 5.3), true, true);
                ctx.QuadraticBezierTo(new Point(-1.1, 2), new Point(-1.4, 6.2), true, true);
            }
            // Freezing after the context is disposed makes the shared geometry read-only, so all
            // instances can reuse it, including across threads.
            DarkRedExplosionGeometry.Freeze();
            using (StreamGeometryContext ctx = RedExplosionGeometry.Open())
            {
                ctx.BeginFigure(new Point(-1, 4.7), true, true);
                ctx.QuadraticBezierTo(new Point(0.45, 1.9), new Point(1.3, 4.6), true, true);
                ctx.QuadraticBezierTo(new Point(1.55, 1.2), new Point(4.25, 3.75), true, true);
                ctx.QuadraticBezierTo(new Point(1.9, 1.3), new Point(4.25, 1), true, true);
                ctx.QuadraticBezierTo(new Point(1.9, 0.2), new Point(4.8, -1.55), true, true);
                ctx.QuadraticBezierTo(new Point(1.4, -0.3), new Point(2.4, -2.75), true, true);
                ctx.QuadraticBezierTo(new Point(0.95, -0.8), new Point(0.45, -4.35), true, true);
                ctx.QuadraticBezierTo(new Point(-0.2, -0.9), new Point(-1.55, -2.75), true, true);
                ctx.QuadraticBezierTo(new Point(-0.75, -0.6), new Point(-4.6, -1.37), true, true);
                ctx.QuadraticBezierTo(new Point(-1.4, 0.38), new Point(-3.3, 0.9), true, true);
                ctx.QuadraticBezierTo(new Point(-0.74, 1), new Point(-3.3, 4), true, true);
                ctx.QuadraticBezierTo(new Point(-0.75, 1.9), new Point(-1, 4.7), true, true);
            }
            RedExplosionGeometry.Freeze();
            using (StreamGeometryContext ctx = OrangeExplosionGeometry.Open())
            {
                ctx.BeginFigure(new Point(-0.5, 3), true, true);
                ctx.QuadraticBezierTo(new Point(0.4, 1.4), new Point(1, 2.95), true, true);
                ctx.QuadraticBezierTo(new Point(0.9, 1.41), new Point(2.55, 2.27), true, true);
                ctx.QuadraticBezierTo(new Point(1.25, 0.7), new Point(3.5, 0.93), true, true);
                ctx.QuadraticBezierTo(new Point(1.23, 0.3), new Point(3, -0.7), true, true);
                ctx.QuadraticBezierTo(new Point(0.9, -0.1), new Point(1.7, -1.5), true, true);
                ctx.QuadraticBezierTo(new Point(0.5, -0.28), new Point(0.4, -2.25), true, true);
                ctx.QuadraticBezierTo(new Point(-0.1, -0.3), new Point(-1.1, -1.8), true, true);
                ctx.QuadraticBezierTo(new Point(-0.35, -0.15), new Point(-3, -0.79), true, true);
                ctx.QuadraticBezierTo(new Point(-1, 0.35), new Point(-2.5, 0.8), true, true);
                ctx.QuadraticBezierTo(new Point(-0.4, 0.6), new Point(-2.25, 3), true, true);
                ctx.QuadraticBezierTo(new Point(-0.2, 1.4), new Point(-0.5, 3), true, true);
            }
            OrangeExplosionGeometry.Freeze();
        }

        public Point Location { get; set; }

        /// <summary>
        /// Paints the three outlines with opaque brushes and no pen, largest first, so each smaller
        /// outline lands on top of the one before; coordinates are used as written, around (0, 0).
        /// </summary>
        public static void RenderExplosion(DrawingContext ctx)
        {
            ctx.DrawGeometry(new SolidColorBrush(new Color { A = 255, R = 196, G = 32, B = 20 }), null, DarkRedExplosionGeometry);
            ctx.DrawGeometry(new SolidColorBrush(new Color { A = 255, R = 221, G = 39, B = 26 }), null, RedExplosionGeometry);
            ctx.DrawGeometry(new SolidColorBrush(new Color { A = 255, R = 241, G = 125, B = 6 }), null, OrangeExplosionGeometry);
        }

        public override void Render(DrawingContext ctx)
        {
            // The translate is pushed before the scale, so a geometry point is first doubled and
            // then moved: (6.25, 2.5) with Location (100, 50) lands at (112.5, 55).
            var translateTransform = new TranslateTransform(Location.X, Location.Y);
            translateTransform.Freeze();
            ctx.PushTransform(translateTransform);
            var scaleTransform = new ScaleTransform(2, 2);
            scaleTransform.Freeze();
            ctx.PushTransform(scaleTransform);
            RenderExplosion(ctx);
            // Two pops undo the two pushes, returning the context to its state before this
            // element.
            ctx.Pop();
            ctx.Pop();
        }

        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            if (isFullyInside)
            {
                Point location = Location;
                double r = OuterRadius;
                // For full containment the element counts as the square from Location minus
                // OuterRadius to Location plus OuterRadius; Location (100, 50) gives Rect(90, 40,
                // 20, 20).
                Rect elementRect = new Rect(location.X - r, location.Y - r, 2 * r, 2 * r);
                return rect.Contains(elementRect);
            }
            // Partial overlap uses an IntersectsWith overload that takes the centre and
            // OuterRadius rather than a rectangle.
            return rect.IntersectsWith(Location, OuterRadius);
        }

        public override Rect Perimeter()
        {
            // Like the hit test, this rectangle is centred on Location, so it covers the drawn
            // symbol.
            return new Rect(new Point(Location.X - OuterRadius, Location.Y - OuterRadius), new Size(20, 20));
        }
    }
}
