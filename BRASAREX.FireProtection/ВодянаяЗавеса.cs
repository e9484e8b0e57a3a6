/*
 * Template for an automatic sprinkler, drencher or water-screen unit. It draws, in black, a white
 * circle behind a tall narrow rectangle, with three arrows pointing right from the rectangle's
 * edge. The arrows are one frozen static geometry built at type load from the half-size constants.
 * Perimeter reports a fixed 30×30 square around the origin. The item can be aligned along a
 * segment and marked general purpose, and is created in the general object display mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Установка оросительная, дренчерная, водяной завесы (автоматическая).
    /// </summary>
    class ВодянаяЗавеса : RibItemTemplateBase
    {
        #region CreateIcon

        static readonly StreamGeometry ArrowsGeometry;

        /// <summary>
        /// The rectangle is 10 wide and 30 tall; ArrowLength works out to 15 and ArrowCapHalfHeight
        /// to 2.
        /// </summary>
        const double RectHalfHeight = 15;
        const double RectHalfWidth = 5;
        const double ArrowLength = RectHalfWidth * 3;
        const double ArrowCapWidth = 3;
        const double ArrowCapHalfHeight = ArrowCapWidth * 2.0 / 3;

        static ВодянаяЗавеса()
        {
            ArrowsGeometry = new StreamGeometry();
            using (var context = ArrowsGeometry.Open())
            {
                // Arrows are spaced 12 apart (15/5*4), starting at y=-12. The three loop passes
                // place them at y=-12, 0 and 12, symmetric about the centre.
                var y = -(RectHalfHeight / 5 * 4);
                for (int i = 0; i < 3; i++)
                {
                    // Each arrow is a filled, open figure: a shaft from x=5 to x=17, then a cap
                    // whose tip is at x=20. The cap corners sit 1 above and below the shaft
                    // (ArrowCapHalfHeight/2), and the figure ends back at the shaft end.
                    context.BeginFigure(new Point(RectHalfWidth, y), true, false);
                    context.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, y), true, false);
                    context.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, -ArrowCapHalfHeight / 2 + y), true, false);
                    context.LineTo(new Point(RectHalfWidth + ArrowLength, y), true, false);
                    context.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, +ArrowCapHalfHeight / 2 + y), true, false);
                    context.LineTo(new Point(RectHalfWidth + ArrowLength - ArrowCapWidth, y), true, false);
                    y += RectHalfHeight / 5 * 4;
                }
            }
            ArrowsGeometry.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);

            // The circle is centred at x=-5 with radius 10, so it spans x -15..5. It is drawn
            // first, letting the unfilled rectangle outline show over it.
            ctx.DrawEllipse(Brushes.White, pen, new Point(-RectHalfWidth, 0), RectHalfWidth * 2, RectHalfWidth * 2);
            ctx.DrawRectangle(null, pen, new Rect(new Point(-RectHalfWidth, RectHalfHeight), new Point(RectHalfWidth, -RectHalfHeight)));
            ctx.DrawGeometry(Brushes.White, pen, ArrowsGeometry);
        }

        public override Rect Perimeter()
        {
            return new Rect(-RectHalfHeight, -RectHalfHeight, RectHalfHeight * 2, RectHalfHeight * 2);
        }

        public override double Scale => 1.512;
        #endregion

        public override IRibItemTemplate Copy()
        {
            return new ВодянаяЗавеса();
        }

        public override int Code => 49;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish
            ? "Water screen"
            : "Установка оросительная, дренчерная, водяной завесы автоматическая";

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/water_screen_16.png", UriKind.RelativeOrAbsolute);

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsAlignedAlongSegmentProperty)
                return true;
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
