/*
 * Draws a plus sign centred on Location whose arms reach Size in each direction, as a black cross
 * over a wider white one, and hit-tests it as a square of side 2 × Size.
 */
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public class PlusElement : VisualObject
    {
        public Point Location { get; set; }
        public double Size { get; set; }

        public override void Render(DrawingContext ctx)
        {
            base.Render(ctx);
            // White strokes are drawn first and black ones over them, so a white border shows
            // around the black cross; Size 6 gives a 3-wide white and a 2-wide black stroke, both
            // with round caps.
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.White), Size / 2, PenLineCap.Round, PenLineCap.Round);
            Pen pen2 = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), Size / 3, PenLineCap.Round, PenLineCap.Round);
            ctx.DrawLine(pen, Point.Add(Location, new Vector(-Size, 0)), Point.Add(Location, new Vector(Size, 0)));
            ctx.DrawLine(pen, Point.Add(Location, new Vector(0, -Size)), Point.Add(Location, new Vector(0, Size)));
            ctx.DrawLine(pen2, Point.Add(Location, new Vector(-Size, 0)), Point.Add(Location, new Vector(Size, 0)));
            ctx.DrawLine(pen2, Point.Add(Location, new Vector(0, -Size)), Point.Add(Location, new Vector(0, Size)));
        }

        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            Point location = Location;
            double r = Size;
            var elementRect = new Rect(location.X - r, location.Y - r, 2 * r, 2 * r);
            if (isFullyInside)
            {
                return rect.Contains(elementRect);
            }
            return rect.IntersectsWith(elementRect);
        }
    }
}
