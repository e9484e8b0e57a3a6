/*
 * Draws a fire-site symbol: eight red rays, spaced 45 degrees apart, around a white circle.
 * OnRender draws the horizontal and vertical lines directly and the two diagonals by rotating
 * about the origin. It paints the circle last so that it covers the center, which leaves only the
 * ray ends outside the circle visible.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ОчагПожара : RibItemTemplateBase
    {
        private static readonly Pen Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
        public ОчагПожара()
        {
            Pen.Freeze();
        }
        public override double Scale { get { return 1.512; } }
        public override IRibItemTemplate Copy() { return new ОчагПожара(); }
        public override int Code { get { return 160; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Fire site" : "Очаг пожара"; } }
        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }
            return base.HasPropertyEnabled(propertyName);
        }
        public override Rect Perimeter() { return new Rect(-10, -10, 20, 20); }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }

            // Each line runs from -15 to 15; with the radius-11 circle drawn on top, every ray
            // shows only from 11 to 15.
            ctx.DrawLine(Pen, new Point(-15, 0), new Point(15, 0));
            ctx.DrawLine(Pen, new Point(0, -15), new Point(0, 15));

            // Rotating the same horizontal line by 45 and -45 degrees gives the two diagonals;
            // each push is paired with a Pop, so later drawing is not rotated.
            var r1 = new RotateTransform(45.0);
            r1.Freeze();
            ctx.PushTransform(r1);
            ctx.DrawLine(Pen, new Point(-15, 0), new Point(15, 0));
            ctx.Pop();
            var r2 = new RotateTransform(-45.0);
            r2.Freeze();
            ctx.PushTransform(r2);
            ctx.DrawLine(Pen, new Point(-15, 0), new Point(15, 0));
            ctx.Pop();
            // The circle is drawn last; drawing it earlier would let the rays cross the center.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 11, 11);
        }
    }
}
