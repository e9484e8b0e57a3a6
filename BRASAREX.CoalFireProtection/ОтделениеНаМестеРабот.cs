/*
 * Draws a squad-at-work symbol: a white 20 by 10 rectangle with a fixed head-count label centered
 * in it. This is the same drawing as the moving-squad symbol without its arrow. The static
 * constructor prepares the pen, the text and the text geometry once. OnRender draws the rectangle
 * before the label so the label stays on top.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ОтделениеНаМестеРабот : RibItemTemplateBase
    {
        private static readonly Pen Pen;
        static ОтделениеНаМестеРабот()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            Text = IoC.RenderCache.FormattedText((IoC.LanguageIsEnglish) ? "5 ppl" : "5 чел.", new Typeface("GOST Type A"), 8, Brushes.Black, 0, Double.MaxValue, TextAlignment.Left);
            // Offsetting by half the text's width and height centers the label on the origin,
            // which is also the rectangle's center.
            TextGeometry = IoC.RenderCache.FormattedTextGeometry(Text, new Point(-Text.Width / 2, -Text.Height / 2));
        }
        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy() { return new ОтделениеНаМестеРабот(); }
        /// <summary>
        /// The code is 186 here, while the moving squad, drawn the same but with an arrow, uses
        /// 185.
        /// </summary>
        public override int Code { get { return 186; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Squad at the place of work" : "Отделение на месте работ"; } }
        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        /// <summary>
        /// The general-purpose property is always enabled for this template; every other property
        /// name is left to the base class to decide.
        /// </summary>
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
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);

        }
    }
}
