/*
 * Draws a ground-base symbol: a white 20 by 10 rectangle with a short text label centered in it.
 * The static constructor picks the label language, measures the text and turns it into a geometry,
 * all once. OnRender only draws the rectangle and that stored geometry.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class НаземнаяБаза : RibItemTemplateBase
    {
        private static readonly Pen Pen;
        static НаземнаяБаза()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            // The label language is read only here, when the type is first used, so a later
            // language switch changes OriginalDisplayName but not the drawn label.
            Text = IoC.RenderCache.FormattedText((IoC.LanguageIsEnglish) ? "G.B" : "Н.Б", new Typeface("GOST Type A"), 8, Brushes.Black, 0, Double.MaxValue, TextAlignment.Left);
            // Offsetting the text origin by half its measured width and height centers the label
            // on (0,0), where the rectangle is also centered.
            TextGeometry = IoC.RenderCache.FormattedTextGeometry(Text, new Point(-Text.Width / 2, -Text.Height / 2));
        }
        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy() { return new НаземнаяБаза(); }
        public override int Code { get { return 184; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Ground base" : "Наземная база"; } }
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
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }
            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));
            // The text geometry gets a fill and no pen, so the glyphs are not outlined.
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
        }
    }
}
