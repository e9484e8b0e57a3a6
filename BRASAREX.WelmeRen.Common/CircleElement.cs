/*
 * A filled disc centred on Location with radius Radius (5 by default), drawn with a brush from
 * IoC.RenderCache and no outline, plus a rectangle test used for selection.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public class CircleElement : VisualObject
    {
        public Color BackgroundColor { get; set; }
        public Point Location { get; set; }
        public double Radius { get; set; }

        public CircleElement()
        {
            Radius = 5;
        }

        public override void Render(DrawingContext ctx)
        {
            ctx.DrawEllipse(IoC.RenderCache.SolidColorBrush(BackgroundColor), null, Location, Radius, Radius);
        }

        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            if (isFullyInside)
            {
                Point location = Location;
                double r = Radius;
                // Full containment tests the disc's bounding square: Location (20, 30) and Radius
                // 5 give Rect(15, 25, 10, 10).
                var elementRect = new Rect(location.X - r, location.Y - r, r * 2, r * 2);
                return rect.Contains(elementRect);
            }
            return rect.IntersectsWith(Location, Radius);
        }
    }
}
