/*
 * Defines a rib-item template that draws a red T-shaped mark: a 15-unit vertical stroke rising
 * from the anchor, capped by a 10-unit horizontal bar. The shape is built once in the static
 * constructor into a frozen StreamGeometry that all instances share. OnRender shifts it down by an
 * offset and strokes it. The item is visible and created only in the pipes display mode, and it
 * offers alignment along a segment unless it is disabled.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX.PipeProperties;
using System;
using System.Windows;
using System.Windows.Media;
using static BRASAREX.PipeProperties.RibProperties;

namespace BRASAREX.FireProtection
{
    internal class FireCrane : RibItemTemplateBase
    {
        /// <summary>
        /// Shared by every instance; it is frozen after it is built, so it stays read-only for all
        /// later render calls.
        /// </summary>
        private static readonly StreamGeometry Geometry;
        
        static FireCrane()
        {
            Geometry = new StreamGeometry();

            using (var ctx = Geometry.Open())
            {
                // The figure is unfilled and open, so only the stroke is drawn; negative Y points
                // up in WPF, so the line runs upward from the anchor.
                ctx.BeginFigure(new Point(0, 0), isFilled: false, isClosed: false);
                ctx.LineTo(new Point(0, -15), isStroked: true, isSmoothJoin: false);

                // чтобы дорисовать горизонтальную линию
                ctx.BeginFigure(new Point(-5, -15), isFilled: false, isClosed: false);
                // The bar runs from x = -5 to 5 at y = -15, centred on the top of the vertical
                // line.
                ctx.LineTo(new Point(5, -15), isStroked: true, isSmoothJoin: false);

            }
            Geometry.Freeze();
        }

        /// <summary>
        /// Both conditions must hold: the scene must have the pipes display mode enabled, and the
        /// base class must also report the item visible.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayPipesMode.ModeId) && base.IsVisible;

        public override double Scale => 1.512;
        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled item enables no property at all; otherwise IsAlignedAlongSegmentProperty
            // is added to whatever the base class enables.
            if (IsDisabled) return false;

            return (propertyName == IsAlignedAlongSegmentProperty) || base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {

            // This is the default shift. The stem runs from y = 0 to -15, so shifting it by 7.5
            // puts it at 7.5 to -7.5, centred vertically on the anchor.
            var offset = 7.5;

            if (CheckRibProperties)
            {
                offset = RibItem.WaterPipeObjectOffset();
            }

            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Red), 1);

            // The shift is applied by pushing a transform, not by changing the shared frozen
            // geometry. The Pop below ends it, so later drawing on the same context is not
            // shifted.
            var transform = new TranslateTransform(0, offset);
            transform.Freeze();

            ctx.PushTransform(transform);
            ctx.DrawGeometry(null, pen, Geometry);
            ctx.Pop();
        }

        public override IRibItemTemplate Copy()
        {
            return new FireCrane();
        }

        public override int Code => 45;
        public override bool GOST => true;

        public override Rect Perimeter()
        {
            return new Rect(-15, -15, 30, 30);
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Water tap" : "Пожарный кран";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayPipesMode.ModeId;

        public override System.Windows.Media.ImageSource IconSource
        {
            get
            {
                // The icon is loaded from a bundled PNG resource rather than rendered from the
                // symbol.
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/water_tap_16.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
