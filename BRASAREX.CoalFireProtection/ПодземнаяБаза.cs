/*
 * Draws an underground-base symbol the same way as the ground base: a white 20 by 10 rectangle
 * with a centered label, where only the label and the code differ. The static constructor measures
 * the label and converts it to a geometry once. OnRender draws the rectangle first and then the
 * filled glyphs.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ПодземнаяБаза : RibItemTemplateBase
    {
        private static readonly Pen Pen;
        static ПодземнаяБаза()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            // The label language is fixed when the type is first used; a later language switch
            // changes only OriginalDisplayName.
            Text = IoC.RenderCache.FormattedText((IoC.LanguageIsEnglish) ? "U.B" : "П.Б", new Typeface("GOST Type A"), 8, Brushes.Black, 0, Double.MaxValue, TextAlignment.Left);
            TextGeometry = IoC.RenderCache.FormattedTextGeometry(Text, new Point(-Text.Width / 2, -Text.Height / 2));
        }
        /// <summary>
        /// This returns 3.024, the same as the other rectangle-and-label templates here and twice
        /// the 1.512 that the circle and triangle symbols return.
        /// </summary>
        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy() { return new ПодземнаяБаза(); }
        public override int Code { get { return 183; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Underground base" : "Подземная база"; } }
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
        /// <summary>
        /// A null context throws ArgumentNullException before anything is drawn.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }
            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
        }
    }
}
