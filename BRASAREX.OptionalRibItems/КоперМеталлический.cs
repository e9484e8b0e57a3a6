/*
 * Describes a metal tower item type. It is a 12.5 by 30 rectangle left of the origin, cut into
 * three 12.5 by 10 panels that are each crossed by an X. Two legs run from the top-right corner
 * down to the right, and a small circle sits at that corner. The outline and panel dividers form
 * one frozen geometry built in the static constructor, and OnRender draws the diagonals, legs and
 * circle over it. Like КоперБашенный, the item is visible only while the display mode with
 * DisplayPitheadModeId is enabled, and it is created in that mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    class КоперМеталлический : RibItemTemplateBase
    {
        public static readonly Guid DisplayPitheadModeId = new Guid("4ed7f090-9b37-4777-96cd-392be786c302");

        private static readonly StreamGeometry Geometry;

        static КоперМеталлический()
        {
            Geometry = new StreamGeometry();
            using (var ctx = Geometry.Open())
            {
                ctx.BeginFigure(new Point(-12.5, -15), true, true);
                ctx.LineTo(new Point(0, -15), true, true);
                ctx.LineTo(new Point(0, 15), true, true);
                ctx.LineTo(new Point(-12.5, 15), true, true);

                // The dividers at y = -5 and y = 5 are open, unfilled figures, so they add only
                // the two lines and no fill.
                ctx.BeginFigure(new Point(-12.5, -5), false, false);
                ctx.LineTo(new Point(0, -5), true, true);

                ctx.BeginFigure(new Point(-12.5, 5), false, false);
                ctx.LineTo(new Point(0, 5), true, true);
            }
            Geometry.Freeze();
        }

        public override double OrderIndex
        {
            get
            {
                return 2001;
            }
        }

        public override double Scale
        {
            get
            {
                return 3.024;
            }
        }

        public override bool IsVisible
        {
            get
            {
                //Если в типы пространства не включен "Надшахтный копер", то считается, что
                //его нет в проекте и его невидно.
                if (!Scene.HasDisplayModeEnabled(DisplayPitheadModeId))
                    return false;

                return base.IsVisible;
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 0.5, PenLineCap.Round, PenLineCap.Round);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);

            // Each pair joins opposite corners of one panel: the panels run from y = -15 to -5, -5
            // to 5, and 5 to 15.
            ctx.DrawLine(pen, new Point(-12.5, -15), new Point(0, -5));
            ctx.DrawLine(pen, new Point(0, -15), new Point(-12.5, -5));

            ctx.DrawLine(pen, new Point(-12.5, -5), new Point(0, 5));
            ctx.DrawLine(pen, new Point(0, -5), new Point(-12.5, 5));

            ctx.DrawLine(pen, new Point(-12.5, 15), new Point(0, 5));
            ctx.DrawLine(pen, new Point(0, 15), new Point(-12.5, 5));

            // Both legs start at (0,-15) and end on the bottom line y = 15, at x = 7.5 and x =
            // 12.5.
            ctx.DrawLine(pen, new Point(0, -15), new Point(7.5, 15));
            ctx.DrawLine(pen, new Point(0, -15), new Point(12.5, 15));

            // Drawn last, so its white fill hides the point at (0,-15) where the lines meet.
            ctx.DrawEllipse(Brushes.White, pen, new Point(0, -15), 2.5, 2.5);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            return new КоперМеталлический();
        }

        public override Rect Perimeter()
        {
            // The box spans y from -18.5 to 17, which leaves a unit of margin above the circle's
            // top at -17.5, and spans x from -13.5 to 13.5.
            return new Rect(-13.5, -18.5, 27, 35.5);
        }

        public override int Code
        {
            get { return 19; }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Копер металлический";
            }
        }

        public override string CategoryName
        {
            get { return Language.Text(CommonUITextModule.CommonId); }
        }

        public override Guid? CreationModeId
        {
            get { return DisplayPitheadModeId; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a19.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
