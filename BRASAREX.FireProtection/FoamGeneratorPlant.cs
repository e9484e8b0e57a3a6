/*
 * Defines a rib-item template with a red outline: a white circle of radius 10 at the anchor with
 * three spokes, and a white triangular tail to its right. The tail is a static geometry built once
 * and frozen. The circle and spokes are drawn directly on every OnRender call. The item is visible
 * and created only in the coal fire protection display mode, and it uses a bundled PNG as its
 * icon.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.FireProtection
{
    // Место стоянки пеногенераторной установки, отобразить установку
    internal class FoamGeneratorPlant : RibItemTemplateBase
    {
        private static readonly StreamGeometry TailGeometry;

        static FoamGeneratorPlant()
        {
            TailGeometry = new StreamGeometry();

            using (var dc = TailGeometry.Open())
            {
                // The triangle is filled and closed, with corners at (18, 8), (18, -8) and (8, 0).
                // Its tip at x = 8 lies 2 units inside the circle's right edge at x = 10.
                dc.BeginFigure(new Point(18, 8), true, true);
                dc.LineTo(new Point(18, -8), true, true);
                dc.LineTo(new Point(8, 0), true, true);
            }
            TailGeometry.Freeze();
        }

        public override double Scale => 1.512;

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            var outlinePen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1, PenLineCap.Round, PenLineCap.Round);

            // The tail is drawn first, so the white-filled circle drawn next hides the part of the
            // triangle that lies inside it.
            ctx.DrawGeometry(Brushes.White, outlinePen, TailGeometry);
            ctx.DrawEllipse(Brushes.White, outlinePen, new Point(0, 0), 10, 10);

            // Three spokes start at the centre. One runs along +X to x = 10. The other two run
            // along the left diagonals, where 5√2 ≈ 7.07 on each axis gives a length of 10, so all
            // three end on the circle.
            ctx.DrawLine(outlinePen, new Point(0, 0), new Point(10, 0));
            ctx.DrawLine(outlinePen, new Point(0, 0), new Point(-5 * Math.Sqrt(2), 5 * Math.Sqrt(2)));
            ctx.DrawLine(outlinePen, new Point(0, 0), new Point(-5 * Math.Sqrt(2), -5 * Math.Sqrt(2)));
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override System.Windows.Rect Perimeter()
        {
            // The bounds run from x = -10 to 25 and from y = -10 to 10. They cover the circle and
            // the tail, which reaches x = 18.
            return new Rect(-10, -10, 35, 20);
        }

        public override IRibItemTemplate Copy()
        {
            return new FoamGeneratorPlant();
        }

        public override int Code => 11;
        public override bool GOST => true;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Foam generator" : "Место стоянки пеногенераторной установки";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

        public override System.Windows.Media.ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a11.png", UriKind.RelativeOrAbsolute);
    }
}
