/*
 * Describes a tower item type. It is drawn as a white 12.5 by 30 rectangle left of the origin,
 * banded by horizontal lines every 5 units, with a 12.5 by 10 rectangle against its lower right
 * side that is split by one line at y = 10. The outline geometry is built once in the static
 * constructor, and OnRender draws the band lines over it with a black pen with round caps. The
 * item is visible only while the scene has the display mode with DisplayPitheadModeId enabled, and
 * new items are created in that same mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    class КоперБашенный : RibItemTemplateBase
    {
        /// <summary>
        /// Holds the same GUID as КоперМеталлический.DisplayPitheadModeId, so one display mode
        /// shows or hides both item types.
        /// </summary>
        public static readonly Guid DisplayPitheadModeId = new Guid("4ed7f090-9b37-4777-96cd-392be786c302");

        private static readonly StreamGeometry Geometry;

        static КоперБашенный()
        {
            Geometry = new StreamGeometry();
            using (var ctx = Geometry.Open())
            {
                // Each rectangle is a closed, filled four-point figure; the two share the edge x =
                // 0 between y = 5 and y = 15.
                ctx.BeginFigure(new Point(-12.5, -15), true, true);
                ctx.LineTo(new Point(0, -15), true, true);
                ctx.LineTo(new Point(0, 15), true, true);
                ctx.LineTo(new Point(-12.5, 15), true, true);

                ctx.BeginFigure(new Point(0, 5), true, true);
                ctx.LineTo(new Point(12.5, 5), true, true);
                ctx.LineTo(new Point(12.5, 15), true, true);
                ctx.LineTo(new Point(0, 15), true, true);
            }
        }

        public override double OrderIndex
        {
            get
            {
                return 2002;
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

            // Lines at y = -10, -5, 0, 5 and 10 split the tall rectangle into six 5-unit bands.
            // They come after DrawGeometry so that the white fill does not cover them.
            ctx.DrawLine(pen, new Point(-12.5, -10), new Point(0, -10));
            ctx.DrawLine(pen, new Point(-12.5, -5), new Point(0, -5));

            ctx.DrawLine(pen, new Point(-12.5, 0), new Point(0, 0));

            ctx.DrawLine(pen, new Point(-12.5, 5), new Point(0, 5));
            ctx.DrawLine(pen, new Point(-12.5, 10), new Point(0, 10));

            // Splits the small right rectangle into two 5-unit bands.
            ctx.DrawLine(pen, new Point(12.5, 10), new Point(0, 10));
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Leaves one unit of margin on every side of the drawing, which spans x from -12.5 to
            // 12.5 and y from -15 to 15.
            return new Rect(-13.5, -16,27, 32);
        }

        public override IRibItemTemplate Copy()
        {
            return new КоперБашенный();
        }

        public override int Code
        {
            get
            {
                return 26;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Копер башенный";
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
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a26.png", UriKind.RelativeOrAbsolute);
            }
        }

        public override double Scale
        {
            get
            {
                return 3.024;
            }
        }
    }
}
