/*
 * Template for a manually operated sprinkler, drencher or water-screen unit: a white rectangle 10
 * wide and 30 tall with three black arrows leaving its right edge. It uses the same geometry
 * constants and arrow construction as the automatic water-screen template. Unlike that template,
 * it has no circle and fills the arrows black. Perimeter reports a 30×30 square around the origin.
 * The item supports segment alignment and the general-purpose flag, and is created in the general
 * object display mode.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Оросительная, дренчерная, водяная завеса (ручное). ЭЛ13э, пункт 2,48.
    /// </summary>
    class ОросительнаяУстановка : RibItemTemplateBase
    {
        #region CreateIcon

        /// <summary>
        /// One frozen geometry holds all three arrows, built once for the type.
        /// </summary>
        static readonly StreamGeometry ArrowsGeometry;

        const double RectHalfHeight = 15;
        const double RectHalfWidth = 5;
        const double ArrowLength = RectHalfWidth * 3;
        const double ArrowCapWidth = 3;
        const double ArrowCapHalfHeight = ArrowCapWidth * 2.0 / 3;

        static ОросительнаяУстановка()
        {
            ArrowsGeometry = new StreamGeometry();
            using (var context = ArrowsGeometry.Open())
            {
                // Starts at y=-12 and steps by 12, giving arrows at y=-12, 0 and 12. Each shaft
                // runs x=5..17, its cap tip reaches x=20, and the cap corners sit 1 above and
                // below the shaft.
                var y = -(RectHalfHeight / 5 * 4);
                for (int i = 0; i < 3; i++)
                {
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

            // Arrows are drawn before the rectangle. The white rectangle's right edge is x=5,
            // where the shafts begin, so it paints over their starting points.
            ctx.DrawGeometry(Brushes.Black, pen, ArrowsGeometry);
            ctx.DrawRectangle(Brushes.White, pen, new Rect(new Point(-RectHalfWidth, RectHalfHeight), new Point(RectHalfWidth, -RectHalfHeight)));
        }

        #endregion

        public override IRibItemTemplate Copy()
        {
            return new ОросительнаяУстановка();
        }

        public override int Code => 48;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Sprinkler Installation" : "Установка оросительная, дренчерная, водяной завесы (ручная)";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override Rect Perimeter()
        {
            return new Rect(-15, -15, 30, 30);
        }

        public override double Scale => 1.512;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a48.png", UriKind.RelativeOrAbsolute);

        /// <summary>
        /// Both segment alignment and the general-purpose flag are on; any other name defers to the
        /// base.
        /// </summary>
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
