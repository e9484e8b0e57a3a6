/*
 * Draws a moving-squad symbol: a white rectangle with a centered label, like the squad-at-work
 * symbol, plus a small black arrow pointing right out of its right edge. The static constructor
 * builds the pen, the label text, the label geometry and the arrow once. OnRender draws the
 * rectangle first, then the label, then the arrow, so the rectangle cannot cover the other two.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ОтделениеВДвижении : RibItemTemplateBase
    {
        private static readonly Pen Pen;
        static ОтделениеВДвижении()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            // The head count in the label is fixed text, and its language is chosen once, when the
            // type is first used.
            Text = IoC.RenderCache.FormattedText((IoC.LanguageIsEnglish) ? "5 ppl" : "5 чел.", new Typeface("GOST Type A"), 8, Brushes.Black, 0, Double.MaxValue, TextAlignment.Left);
            ArrowGeometry = new StreamGeometry();
            TextGeometry = IoC.RenderCache.FormattedTextGeometry(Text, new Point(-Text.Width / 2, -Text.Height / 2));

            using (StreamGeometryContext g = ArrowGeometry.Open())
            {
                // The arrow path runs as a stem from the rectangle's right edge at (10,0) to
                // (12,0), then through head corners (12,-2), (15,0) and (12,2) and back to the
                // stem; its tip reaches x = 15, the edge of Perimeter.
                g.BeginFigure(new Point(10, 0), true, true);
                g.LineTo(new Point(12, 0), true, false);
                g.LineTo(new Point(12, -2), true, false);
                g.LineTo(new Point(15, 0), true, false);
                g.LineTo(new Point(12, 2), true, false);
                g.LineTo(new Point(12, 0), true, false);
            }
            ArrowGeometry.Freeze();
        }
        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy() { return new ОтделениеВДвижении(); }
        public override int Code { get { return 185; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Moving squad" : "Отделение в движении"; } }
        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }
            return base.HasPropertyEnabled(propertyName);
        }
        public override System.Windows.Rect Perimeter() { return new Rect(-15, -15, 30, 30); }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }


        private static readonly FormattedText Text;
        private static readonly Geometry TextGeometry;
        private static readonly StreamGeometry ArrowGeometry;
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }

            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));

            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
            // The arrow is both filled and stroked in black, so the stem shows as a line and the
            // head as a solid triangle.
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
        }
    }
}
