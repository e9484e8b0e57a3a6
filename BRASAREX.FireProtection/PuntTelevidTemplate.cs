/*
 * Template for a television post placed on a rib. It draws a red-outlined white square with a
 * T-shaped stroke mark, reports fixed code 121 and picks its Russian or English name from
 * IoC.LanguageIsEnglish. It is created in the general object display mode. The mark is built once
 * per type in the static constructor and frozen, so every OnRender call reuses the same geometry.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Пункт телевидения. ЭЛ13э, пункт 2,21.
    /// </summary>
    class ПунктТелевидения : RibItemTemplateBase
    {
        #region CreateIcon

        static readonly StreamGeometry LetterGeometry;

        /// <summary>
        /// Builds two open, unfilled figures: a vertical stroke from y=5 up to y=-4 and a bar from
        /// x=4 to x=-4 at y=-4. Only the pen draws them.
        /// </summary>
        static ПунктТелевидения()
        {
            LetterGeometry = new StreamGeometry();
            using (var context = LetterGeometry.Open())
            {
                context.BeginFigure(new Point(0, 5), false, false);
                context.LineTo(new Point(0, -4), true, true);
                context.BeginFigure(new Point(4, -4), false, false);
                context.LineTo(new Point(-4, -4), true, true);
            }
            LetterGeometry.Freeze();
        }

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red), 1);

            // The 20×20 square spans -10..10 on both axes, so the mark sits inside it, centred on
            // the anchor.
            ctx.DrawRectangle(Brushes.White, pen, new Rect(-10, -10, 20, 20));
            ctx.DrawGeometry(null, pen, LetterGeometry);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        #endregion

        public override IRibItemTemplate Copy()
        {
            return new ПунктТелевидения();
        }

        public override int Code => 121;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Television post" : "Пункт телевидения";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/tv_16.png", UriKind.RelativeOrAbsolute);
    }
}
