/*
 * Draws the radio communication post symbol as a white, red-outlined circle crossed by a red
 * zigzag with an arrowhead, and provides its catalogue entry. Unlike the pipe items, it is drawn
 * at the origin without any offset and is created in the general object display mode. It also
 * enables the general-purpose property instead of segment alignment.
 */
namespace BRASAREX.FireProtection {
    using System;
    using System.Windows;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;
    /// <summary>Пункт радиосвязи.</summary>
    internal class ПунктРадиосвязи : RibItemTemplateBase {
        private static readonly StreamGeometry Geometry;

        static ПунктРадиосвязи() {
            Geometry = new StreamGeometry();
            using (var ctx = Geometry.Open()) {
                // A small closed, filled triangle near (7, -16) forms the arrowhead at the
                // zigzag's upper end.
                ctx.BeginFigure(new Point(5.5, -12.958), true, true);
                ctx.LineTo(new Point(7d, -16d), true, false);
                ctx.LineTo(new Point(4.5, -13.708), true, false);

                // An open, unfilled zigzag runs from (7, -16) through (-5, 0) and (5, 0) to (-7,
                // 16), reaching past the circle's radius of 10.
                ctx.BeginFigure(new Point(7, -16), false, false);
                ctx.LineTo(new Point(-5, 0), true, false);
                ctx.LineTo(new Point(+5, 0), true, false);
                ctx.LineTo(new Point(-7, +16), true, false);
            }
            Geometry.Freeze();
        }

        /// <inheritdoc/>
        public override double Scale => 1.512;

        /// <inheritdoc/>
        public override void OnRender(DrawingContext ctx) {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1d), 1d);
            // The circle is drawn first so the red zigzag drawn next stays on top of its white
            // fill.
            ctx.DrawEllipse(Brushes.White, pen, new Point(0d, 0d), 10d, 10d);
            ctx.DrawGeometry(Brushes.Red, pen, Geometry);
        }

        /// <inheritdoc/>
        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        /// <inheritdoc/>
        public override IRibItemTemplate Copy() => new ПунктРадиосвязи();

        /// <inheritdoc/>
        public override int Code => 27;

        /// <inheritdoc/>
        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Wireless post" : "Пункт радиосвязи";

        /// <inheritdoc/>
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        /// <inheritdoc/>
        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        /// <inheritdoc/>
        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a27.png", UriKind.RelativeOrAbsolute);
    }
}
