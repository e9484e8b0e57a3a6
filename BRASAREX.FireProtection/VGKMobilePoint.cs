/*
 * Defines a rib-item template whose symbol is drawn entirely inside OnRender, with no static
 * geometry or drawing kept on the class. It draws a white rectangle with a black outline, 30 by 20
 * and centred on the anchor, and centres the text "ВГК" inside it. The text is laid out as
 * FormattedText, turned into a geometry and filled black. The item is visible and created only in
 * the coal fire protection display mode, and it uses a bundled PNG icon.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using System.Globalization;

namespace BRASAREX.FireProtection
{
    // Мобильный пункт ВГК, отобразить установку
    internal class VGKMobilePoint : RibItemTemplateBase
    {
        public override double Scale => 1.512;

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            // A null context throws before any pen or text is prepared.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            var outlinePen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);
            // The rectangle spans x = -15 to 15 and y = -10 to 10.
            ctx.DrawRectangle(Brushes.White, outlinePen, new Rect(-15, -10, 30, 20));

            // Center alignment treats the origin's X as the middle of the text line, so an origin
            // at x = 0 centres the text on the anchor.
            var format = new FormattedText("ВГК", CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("GOST Type A"), 15, Brushes.Black)
            {
                TextAlignment = TextAlignment.Center
            };
            format.SetFontWeight(FontWeights.Light);

            // y = -8 is passed as the text origin, 2 units below the rectangle's top edge at -10.
            var geometry = RenderCache.FormattedTextGeometry(format, new Point(0, -8));
            geometry.Freeze();

            // The text is filled only; a null pen means it gets no outline.
            ctx.DrawGeometry(RenderCache.SolidColorBrush(Colors.Black), null, geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new VGKMobilePoint();
        }

        public override int Code => 211;
        public override Rect Perimeter()
        {
            // The bounds run from x = -15 to 15 and from y = -20 to 10, reaching 10 units above
            // the rectangle's top edge.
            return new Rect(-15, -20, 30, 30);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Mobile point of VGK" : "Мобильный пункт ВГК";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

        public override System.Windows.Media.ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vgk.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
