/*
 * Draws a white circle with a thin black outline and the rib item's section number centred inside
 * it. The glyph size shrinks as the number gets longer, so up to three characters fit inside the
 * circle.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class Stope : SectionNumber {
        public override void OnRender(DrawingContext ctx) {
            if (ctx == null) throw new ArgumentNullException("ctx");

            var pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            ctx.DrawEllipse(Brushes.White, pen, new Point(), 12.5, 12.5);
            RenderText(ctx);
        }

        void RenderText(DrawingContext ctx) {
            // Falls back to "1" when no rib item is attached.
            var text = RibItem?.SectionNumber() ?? "1";
            var typeface = IoC.RenderCache.Typeface("GOST Type A", false, false);
            int fontSize = 23;
            // Sizes by length: one character (or an empty string) uses 23, two use 18, and three
            // or more use 12. The property setter limits the stored value to three characters.
            if (text.Length > 2) fontSize = 12;
            else if (text.Length > 1) fontSize = 18;
            var formattedText = IoC.RenderCache.FormattedText(text, typeface, fontSize, Brushes.Black, 0, +double.MaxValue, TextAlignment.Left);
            // Moving the origin back by half the text's width and height centres the glyphs on the
            // circle's centre.
            var geometry = IoC.RenderCache.FormattedTextGeometry(formattedText, new Point(-formattedText.Width / 2, -formattedText.Height / 2));
            ctx.DrawGeometry(Brushes.Black, null, geometry);
        }

        public override IRibItemTemplate Copy() { return new Stope(); }

        public override int Code { get { return 146; } }

        public override string OriginalDisplayName {
            get { return IoC.LanguageIsEnglish ? "Stope number" : "Номер участка очистного"; }
        }

        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/stope_16.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
