/*
 * Draws an axis-aligned rectangle from Location with Width and Height and lets the mouse move or
 * resize it. DragType sorts a mouse point into a corner, edge, interior or outside zone; Cursor
 * turns that zone into a matching resize cursor; Move applies one mouse step for a zone, using the
 * previous mouse point. Width and Height never go below 1 during a Move.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public class RectangleElement : VisualObject
    {
        /// <summary>
        /// Depth of the band along each edge that DragType treats as a resize handle, in the same
        /// units as Location.
        /// </summary>
        public const double DragAreaSize = 10;

        public RectangleElement()
        {
            // Starts as a 1 × 1 rectangle, the same minimum that Move keeps.
            Width = 1;
            Height = 1;
            InnerColor = Color.FromArgb(255, 195, 215, 230);
            BorderColor = Color.FromArgb(255, 100, 100, 100);
        }

        public Point Location { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Color InnerColor { get; set; }
        public Color BorderColor { get; set; }

        public override void Render(DrawingContext ctx)
        {
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }
            // Without a render cache nothing is drawn and no error is raised.
            if (RenderCache == null)
            {
                return;
            }

            SolidColorBrush innerBrush = RenderCache.SolidColorBrush(InnerColor, 0.6);
            Pen borderPen = RenderCache.Pen(RenderCache.SolidColorBrush(BorderColor), 1);
            ctx.DrawRectangle(innerBrush, borderPen, new Rect(Location, new Size(Width, Height)));
        }

        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            Point location = Location;
            var elementRect = new Rect(location.X, location.Y, Width, Height);
            if (isFullyInside)
            {
                return rect.Contains(elementRect);
            }
            return rect.IntersectsWith(elementRect);
        }

        public RectangleDragTypes DragType(Point mouseLocation)
        {
            var elementrect = new Rect(Location, new Size(Width, Height));
            // Rect.Contains counts the border itself as inside, so a point exactly on an edge
            // still selects a handle.
            if (!elementrect.Contains(mouseLocation))
            {
                return RectangleDragTypes.None;
            }

            Vector rel = mouseLocation - Location;
            // Corners are tested before edges, so a point inside both a side band and the top or
            // bottom band is a corner: with Width 100 and Height 50, the offset (95, 5) gives NE.
            // When Width or Height is under 20 the opposite bands overlap and the earlier test
            // wins, so Width 15 and offset (8, 25) give W, not E.
            if (rel.X <= DragAreaSize && rel.Y <= DragAreaSize)
            {
                return RectangleDragTypes.NW;
            }
            if (rel.X >= Width - DragAreaSize && rel.Y <= DragAreaSize)
            {
                return RectangleDragTypes.NE;
            }
            if (rel.X >= Width - DragAreaSize && rel.Y >= Height - DragAreaSize)
            {
                return RectangleDragTypes.SE;
            }
            if (rel.X <= DragAreaSize && rel.Y >= Height - DragAreaSize)
            {
                return RectangleDragTypes.SW;
            }
            if (rel.X <= DragAreaSize)
            {
                return RectangleDragTypes.W;
            }
            if (rel.X >= Width - DragAreaSize)
            {
                return RectangleDragTypes.E;
            }
            if (rel.Y <= DragAreaSize)
            {
                return RectangleDragTypes.N;
            }
            if (rel.Y >= Height - DragAreaSize)
            {
                return RectangleDragTypes.S;
            }
            return RectangleDragTypes.All;
        }

        /// <summary>
        /// N and S share the vertical cursor, E and W the horizontal one, and each diagonal pair
        /// shares a diagonal cursor; None and any other value give the arrow.
        /// </summary>
        public Cursor Cursor(RectangleDragTypes dragType)
        {
            switch (dragType)
            {
                case RectangleDragTypes.All:
                    return Cursors.SizeAll;
                case RectangleDragTypes.E:
                    return Cursors.SizeWE;
                case RectangleDragTypes.N:
                    return Cursors.SizeNS;
                case RectangleDragTypes.NE:
                    return Cursors.SizeNESW;
                case RectangleDragTypes.None:
                    return Cursors.Arrow;
                case RectangleDragTypes.NW:
                    return Cursors.SizeNWSE;
                case RectangleDragTypes.S:
                    return Cursors.SizeNS;
                case RectangleDragTypes.SE:
                    return Cursors.SizeNWSE;
                case RectangleDragTypes.SW:
                    return Cursors.SizeNESW;
                case RectangleDragTypes.W:
                    return Cursors.SizeWE;
            }
            return Cursors.Arrow;
        }

        /// <summary>
        /// p is the current mouse point and lastLocation the previous one; the size changes by
        /// their difference and Math.Max keeps it at 1 or more. For top or left handles the
        /// matching Location coordinate is set to the mouse coordinate itself, not shifted by the
        /// difference: for N with Height 50, lastLocation.Y 100 and p.Y 90, Height becomes 60 and
        /// Location.Y becomes 90. Right and bottom handles change only the size.
        /// </summary>
        public void Move(Point p, Point lastLocation, RectangleDragTypes dragType)
        {
            switch (dragType)
            {
                case RectangleDragTypes.N:
                    Location = new Point(Location.X, p.Y);
                    Height = Math.Max(1, Height - p.Y + lastLocation.Y);
                    break;
                case RectangleDragTypes.S:
                    Height = Math.Max(1, Height + p.Y - lastLocation.Y);
                    break;
                case RectangleDragTypes.E:
                    Width = Math.Max(1, Width + p.X - lastLocation.X);
                    break;
                case RectangleDragTypes.W:
                    Location = new Point(p.X, Location.Y);
                    Width = Math.Max(1, Width - p.X + lastLocation.X);
                    break;
                case RectangleDragTypes.NW:
                    Location = new Point(p.X, p.Y);
                    Width = Math.Max(1, Width - p.X + lastLocation.X);
                    Height = Math.Max(1, Height - p.Y + lastLocation.Y);
                    break;
                case RectangleDragTypes.NE:
                    Location = new Point(Location.X, p.Y);
                    Height = Math.Max(1, Height - p.Y + lastLocation.Y);
                    Width = Math.Max(1, Width + p.X - lastLocation.X);
                    break;
                case RectangleDragTypes.SW:
                    Location = new Point(p.X, Location.Y);
                    Height = Math.Max(1, Height + p.Y - lastLocation.Y);
                    Width = Math.Max(1, Width - p.X + lastLocation.X);
                    break;
                case RectangleDragTypes.SE:
                    Height = Math.Max(1, Height + p.Y - lastLocation.Y);
                    Width = Math.Max(1, Width + p.X - lastLocation.X);
                    break;
                // Moving the whole rectangle shifts Location by the mouse step and keeps the size;
                // None matches no case and leaves the element unchanged.
                case RectangleDragTypes.All:
                    Location = new Point(Location.X + p.X - lastLocation.X, Location.Y + p.Y - lastLocation.Y);
                    break;
            }
        }
    }
}
