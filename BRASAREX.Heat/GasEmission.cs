/*
 * Draws a fixed symbol for a heat-model source inside a 20-unit circle and gives it a code, a
 * scale, a display name and an icon. The static constructor builds three frozen polygons once per
 * type, and every instance shares them. OnRender then draws in layers: first the outlined white
 * circle, then the gray polygon and ellipses, and last the two black polygons, so later shapes
 * cover earlier ones. Visibility, category and property rules come from HeatModelSource.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class GasEmission : HeatModelSource
    {
        public const int CodeValue = 88;
        /// <summary>
        /// Built and frozen once in the static constructor; frozen geometry can no longer be
        /// modified, which lets every instance draw the same object.
        /// </summary>
        private static readonly StreamGeometry GasGeometry;
        private static readonly StreamGeometry LeftGroundPart;
        private static readonly StreamGeometry RightGroundPart;

        static GasEmission()
        {
            GasGeometry = new StreamGeometry();
            using (var context = GasGeometry.Open())
            {
                // Closed, filled figure whose base edge at y = -2 spans x -3.75 to 3.75 and which
                // narrows to x -1.25 to 1.25 at y = 7.5.
                context.BeginFigure(new Point(-1.25, 7.5), true, true);
                context.LineTo(new Point(-3.75, -1.25), true, true);
                context.LineTo(new Point(-3.75, -2.0), true, true);
                context.LineTo(new Point(3.75, -2.0), true, true);
                context.LineTo(new Point(3.75, -1.25), true, true);
                context.LineTo(new Point(1.25, 7.5), true, true);
            }

            GasGeometry.Freeze();

            LeftGroundPart = new StreamGeometry();
            using (var context = LeftGroundPart.Open())
            {
                // Quadrilateral between y 3.75 and 5.0 on the left; RightGroundPart below mirrors
                // it across x = 0.
                context.BeginFigure(new Point(-7.5, 3.75), true, true);
                context.LineTo(new Point(-7.5, 5.0), true, true);
                context.LineTo(new Point(-3.0, 5.0), true, true);
                context.LineTo(new Point(-3.357, 3.75), true, true);
            }

            LeftGroundPart.Freeze();

            RightGroundPart = new StreamGeometry();
            using (var context = RightGroundPart.Open())
            {
                context.BeginFigure(new Point(7.5, 3.75), true, true);
                context.LineTo(new Point(7.5, 5.0), true, true);
                context.LineTo(new Point(3.0, 5.0), true, true);
                context.LineTo(new Point(3.357, 3.75), true, true);
            }

            RightGroundPart.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 0.5);

            // Drawn first so the gray and black shapes that follow lie on top of the white disc.
            ctx.DrawEllipse(Brushes.White, pen, new Point(0.0, 0.0), 10, 10);
            ctx.DrawGeometry(Brushes.DarkGray, null, GasGeometry);

            ctx.DrawEllipse(Brushes.DarkGray, null, new Point(-1.75, -4.0), 3.5, 3.5);

            // Sqrt(6.25) / 2 = 1.25, so this ellipse of radius 2.5 is centred at (-5.0, -2.5).
            var leftPoff = Math.Sqrt(6.25) / 2.0;
            ctx.DrawEllipse(Brushes.DarkGray, null, new Point(-3.75 - leftPoff, -1.25 - leftPoff), 2.5, 2.5);

            // Sqrt(4.0) / 2 = 1.0, which places the radius-2 ellipse at (4.75, -2.25).
            var rightPoff = Math.Sqrt(4.0) / 2.0;
            ctx.DrawEllipse(Brushes.DarkGray, null, new Point(3.75 + rightPoff, -1.25 - rightPoff), 2.0, 2.0);
            ctx.DrawEllipse(Brushes.DarkGray, null, new Point(2.0, -3.5), 2.5, 2.5);

            ctx.DrawGeometry(Brushes.Black, null, LeftGroundPart);
            ctx.DrawGeometry(Brushes.Black, null, RightGroundPart);
        }

        public override double Scale => 3.024;

        /// <summary>
        /// Returns a fresh instance; the class holds no instance fields of its own to carry over.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new GasEmission();
        }

        public override int Code => CodeValue;

        public override bool GOST => true;

        /// <summary>
        /// English or Russian text, chosen on each read from the current IoC language flag.
        /// </summary>
        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Gas emission" : "Выброс газа";

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/gas_emission_16.png");
    }
}
