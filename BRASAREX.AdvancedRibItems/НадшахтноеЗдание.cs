/*
 * Draws a pithead as a white trapezoid crossed by a middle line and four diagonals. It is shown
 * only while the pitheads display mode is enabled in the scene, and that same mode is its creation
 * mode. The trapezoid outline is built once in the static constructor and shared, and the bounding
 * square is fixed rather than taken from the rib.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class НадшахтноеЗдание : RibItemTemplateBase {
        public override double OrderIndex { get { return 2000; } }

        public override bool IsVisible {
            get {
                // When the pitheads mode is off, the item is hidden whatever the base class
                // decides. Otherwise the base decides.
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayPitheadsMode.ModeId)) return false;
                return base.IsVisible;
            }
        }

        static readonly StreamGeometry OuterGeometry;

        static НадшахтноеЗдание() {
            OuterGeometry = new StreamGeometry();
            using (var cacheCtx = OuterGeometry.Open()) {
                // The trapezoid is filled and closed. Its top is 12.5 wide at y=-15 and its bottom
                // is 25 wide at y=15.
                cacheCtx.BeginFigure(new Point(-6.25, -15.00), true, true);
                cacheCtx.LineTo(new Point(6.25, -15.00), true, true);
                cacheCtx.LineTo(new Point(12.50, 15.00), true, true);
                cacheCtx.LineTo(new Point(-12.50, 15.00), true, true);
                cacheCtx.LineTo(new Point(-6.25, -15.00), true, true);
            }
        }

        public override void OnRender(DrawingContext ctx) {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 0.5, PenLineCap.Round, PenLineCap.Round);

            ctx.DrawGeometry(Brushes.White, pen, OuterGeometry);
            // ±9.375 is the trapezoid's half-width at y=0, halfway between 6.25 and 12.5, so the
            // middle line touches both sides.
            ctx.DrawLine(pen, new Point(-9.375, 0), new Point(9.375, 0));
            // 8·150/128 = 9.375, so each diagonal starts at an end of the middle line and runs to
            // the opposite top or bottom corner.
            ctx.DrawLine(pen, new Point(-8 * 150 / 128d, 0), new Point(6.25, -15.00));
            ctx.DrawLine(pen, new Point(+8 * 150 / 128d, 0), new Point(-6.25, -15.00));
            ctx.DrawLine(pen, new Point(-8 * 150 / 128d, 0), new Point(12.50, +15.00));
            ctx.DrawLine(pen, new Point(+8 * 150 / 128d, 0), new Point(-12.50, +15.00));
        }

        public override bool HasPropertyEnabled(string propertyName) {
            return base.HasPropertyEnabled(propertyName);
        }

        /// <summary>
        /// The fixed 32-by-32 square covers the 25-by-30 trapezoid with a small margin.
        /// </summary>
        public override Rect Perimeter() { return new Rect(-16, -16, 32, 32); }

        public override IRibItemTemplate Copy() { return new НадшахтноеЗдание(); }

        public override int Code { get { return 120; } }

        public override string OriginalDisplayName {
            get { return IoC.LanguageIsEnglish ? "Pithead" : "Надшахтное здание"; }
        }

        public override double Scale { get { return 1.512 /* == 3.024/2 */ * 2; } }

        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public override Guid? CreationModeId { get { return DisplayPitheadsMode.ModeId; } }

        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/upper_building.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}
