/*
 * Draws a rotation handle centered on Location: a blue dot of radius RotationPointRadius over a
 * gray arc-shaped band with a small triangle at each end. The gray shape is built once in the
 * static constructor, frozen, and shared by every instance. Render only moves the origin to
 * Location before drawing.
 */
namespace BRASAREX.WelmeRen.Common {
    using System.Windows.Media;
    using System.Windows;

    public class RotationPoint: VisualObject {
        public Point Location {get;set;}

        public const double RotationPointRadius = 3;

        /// <summary>
        /// The outer arc (radii 10 by 8) and the inner arc (8 by 6) are joined by a line so the
        /// first figure closes into a band; the two later figures are filled triangles mirrored
        /// about x = 0.
        /// </summary>
        static RotationPoint() {
            ArcGeometry = new StreamGeometry();
            using (var geometryContext = ArcGeometry.Open()) {
                geometryContext.BeginFigure(new Point(-5.5, 0.5), true, true);
                geometryContext.ArcTo(
                    new Point(5.5, 0.5), new Size(10, 8), 180, false, SweepDirection.Clockwise, true, true);
                geometryContext.LineTo(new Point(4.5, 1.5), true, true);
                geometryContext.ArcTo(
                    new Point(-4.5, 1.5), new Size(8, 6), 180, false, SweepDirection.Counterclockwise, true, true);

                geometryContext.BeginFigure(new Point(-7, -1), true, true);
                geometryContext.LineTo(new Point(-3, 3), true, true);
                geometryContext.LineTo(new Point(-7, 3), true, true);

                geometryContext.BeginFigure(new Point(7, -1), true, true);
                geometryContext.LineTo(new Point(3, 3), true, true);
                geometryContext.LineTo(new Point(7, 3), true, true);
            }
            // Freezing makes the shared geometry read-only, which WPF requires before it can be
            // used across threads.
            ArcGeometry.Freeze();
        }
        private static readonly StreamGeometry ArcGeometry;

        public override void Render(DrawingContext ctx) {
            base.Render(ctx);

            var grayBrush = IoC.RenderCache.SolidColorBrush(StandardColors.DesignerGray);
            var blueBrush = IoC.RenderCache.SolidColorBrush(StandardColors.DesignerBlue);

            var loc = Location;
            var tr = new TranslateTransform(loc.X, loc.Y);
            tr.Freeze();
            // Drawing at the origin under this transform places the shape at Location; the
            // matching Pop undoes the push for later drawing on ctx.
            ctx.PushTransform(tr);
            ctx.DrawGeometry(grayBrush, null, ArcGeometry);
            ctx.DrawEllipse(blueBrush, null, new Point(), RotationPointRadius, RotationPointRadius);
            ctx.Pop();
        }
    }
}
