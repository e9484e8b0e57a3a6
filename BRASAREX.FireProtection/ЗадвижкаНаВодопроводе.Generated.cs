/*
 * Draws the shut-off valve symbol placed on a water-pipe rib and supplies its catalogue entry. The
 * outline is built once in the static constructor and frozen, and every OnRender call draws that
 * shared geometry after a vertical shift, in a colour chosen from the rib's custom fields. The
 * item shows only while the pipes-and-ducts display mode is on, and it enables segment alignment
 * and the valve property on top of what the base allows.
 */
namespace BRASAREX.FireProtection {
    using System;
    using System.Windows;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.PipeProperties;
    /// <summary>Задвижка на водопроводе.</summary>
    internal class ЗадвижкаНаВодопроводе : RibItemTemplateBase {
        private static readonly StreamGeometry Geometry;

        static ЗадвижкаНаВодопроводе() {
            Geometry = new StreamGeometry();
            using (var ctx = Geometry.Open()) {
                // Four points joined crosswise make a bow-tie: two filled triangles meeting at (0,
                // -10), spanning x -10..10 and y -15..-5, later filled white.
                ctx.BeginFigure(new Point(-10, -15), true, true);
                ctx.LineTo(new Point(10, -5), true, true);
                ctx.LineTo(new Point(10, -15), true, true);
                ctx.LineTo(new Point(-10, -5), true, true);

                // An open, unfilled stem runs from the bow-tie's centre down to the origin, then a
                // 10-unit crossbar crosses the origin.
                ctx.BeginFigure(new Point(0, -10), false, false);
                ctx.LineTo(new Point(0, 0), true, true);

                ctx.BeginFigure(new Point(5, 0), false, false);
                ctx.LineTo(new Point(-5, 0), true, true);
            }
            Geometry.Freeze();
        }

        public override void OnRender(DrawingContext ctx) {
            // The symbol is shifted down by the offset from the rib properties when
            // CheckRibProperties is set, otherwise by 7.5, so the crossbar lands at y 7.5.
            var dy = CheckRibProperties ? RibProperties.WaterPipeObjectOffset(RibItem) : 7.5;
            var color = Colors.Red;
            // Red is kept unless the rib's "HasPlumbing" custom field holds exactly the string
            // "True"; then the configured water-pipe colour is used.
            if (RibItem?.Rib != null && ((IObjectWithCustomFields)RibItem.Rib).CustomFields["HasPlumbing"] == "True") {
                color = PipeOptions.Default.ColorWaterPipes;
            }
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(color, 1d), 1d);
            var translateTransorm = new TranslateTransform(0d, dy);
            translateTransorm.Freeze();
            // The pushed transform must be popped after drawing, or later drawing on the same
            // context would stay shifted.
            ctx.PushTransform(translateTransorm);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);
            ctx.Pop();
        }

        /// <inheritdoc/>
        public override IRibItemTemplate Copy() => new ЗадвижкаНаВодопроводе();

        /// <inheritdoc/>
        public override int Code => 46;

        /// <inheritdoc/>
        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Valve (water pipe)" : "Вентиль запорный (на водопроводе)";

        /// <inheritdoc/>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.WaterPipesId);

        /// <inheritdoc/>
        public override double OrderIndex => 10000 + 2;

        /// <inheritdoc/>
        public override Guid? CreationModeId => DisplayPipesAndDuctsMode.ModeId;

        /// <inheritdoc/>
        public override Rect Perimeter() => new Rect(-15, -15, 30, 30);

        /// <inheritdoc/>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayPipesAndDuctsMode.ModeId) && base.IsVisible;

        /// <inheritdoc/>
        public override double Scale => 1.512;

        /// <inheritdoc/>
        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a46.png", UriKind.RelativeOrAbsolute);

        /// <inheritdoc/>
        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;
            if (propertyName == IsValveProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
