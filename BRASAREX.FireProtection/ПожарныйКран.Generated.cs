/*
 * Draws the fire tap symbol on a water-pipe rib and provides its catalogue entry. A T-shaped
 * outline is built once in the static constructor and frozen. Each OnRender shifts it down by an
 * offset from the rib properties, or by 7.5 by default, and strokes it in red with no fill. It is
 * visible only while the pipes-and-ducts display mode is enabled, and it adds segment alignment to
 * the properties the base enables.
 */
namespace BRASAREX.FireProtection {
    using System;
    using System.Windows;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.PipeProperties;
    /// <summary>Пожарный кран.</summary>
    internal class ПожарныйКран : RibItemTemplateBase {
        private static readonly StreamGeometry Geometry;

        static ПожарныйКран() {
            Geometry = new StreamGeometry();
            using (var ctx = Geometry.Open()) {
                // A stem rises 15 units straight up from the origin, then a 10-unit crossbar sits
                // at its top; both figures stay open and unfilled.
                ctx.BeginFigure(new Point(0d, 0d), false, false);
                ctx.LineTo(new Point(0d, -15d), true, false);

                ctx.BeginFigure(new Point(-5d, -15d), false, false);
                ctx.LineTo(new Point(+5d, -15d), true, false);
            }
            Geometry.Freeze();
        }

        /// <inheritdoc/>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayPipesAndDuctsMode.ModeId) && base.IsVisible;

        /// <inheritdoc/>
        public override double Scale => 1.512;

        /// <inheritdoc/>
        public override void OnRender(DrawingContext ctx) {
            // The same offset rule as other water-pipe items applies: rib properties when
            // CheckRibProperties is set, else 7.5.
            var dy = CheckRibProperties ? RibProperties.WaterPipeObjectOffset(RibItem) : 7.5;
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1d), 1d);
            var translateTransorm = new TranslateTransform(0d, dy);
            translateTransorm.Freeze();
            ctx.PushTransform(translateTransorm);
            // A null brush leaves the shape unfilled, so only the red pen lines show.
            ctx.DrawGeometry(null, pen, Geometry);
            ctx.Pop();
        }

        /// <inheritdoc/>
        public override IRibItemTemplate Copy() => new ПожарныйКран();

        /// <inheritdoc/>
        public override int Code => 45;

        /// <inheritdoc/>
        public override Rect Perimeter() => new Rect(-15d, -15d, 30d, 30d);

        /// <inheritdoc/>
        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Water tap" : "Пожарный кран";

        /// <inheritdoc/>
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        /// <inheritdoc/>
        public override Guid? CreationModeId => DisplayPipesAndDuctsMode.ModeId;

        /// <inheritdoc/>
        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/water_tap_16.png", UriKind.RelativeOrAbsolute);

        /// <inheritdoc/>
        public override bool HasPropertyEnabled(string propertyName) {
            // Only segment alignment is added here; every other property falls back to the base
            // decision.
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
