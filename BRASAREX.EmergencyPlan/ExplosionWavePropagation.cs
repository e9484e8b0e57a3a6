/*
 * Defines the template with code 175, drawn as a zig-zag line that ends in a filled arrowhead. It
 * is built once from two frozen StreamGeometry objects and a frozen pen. It also reports the
 * aligned-along-segment property as enabled while the template is not disabled.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class ExplosionWavePropagation : EmergencyModelSource {
        private const Double Size = 10;
        private const Double ArrowWidth = 2;
        private const Double ArrowLength = 8;
        private static readonly Pen Pen;
        private static readonly StreamGeometry FigureGeometry;
        private static readonly StreamGeometry ArrowGeometry;
        static ExplosionWavePropagation() {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1);
            FigureGeometry = new StreamGeometry();
            using (StreamGeometryContext figureGeometryContext = FigureGeometry.Open()) {
                // Open, unfilled polyline running (-10,-10) → (10,-10) → (-10,10) → (2,10). It
                // stops at x = ArrowWidth so the line meets the arrowhead's base.
                figureGeometryContext.BeginFigure(new Point(-Size, -Size), false, false);
                figureGeometryContext.LineTo(new Point(Size, -Size), true, false);
                figureGeometryContext.LineTo(new Point(-Size, Size), true, false);
                figureGeometryContext.LineTo(new Point(ArrowWidth, Size), true, false);
            }
            FigureGeometry.Freeze();

            ArrowGeometry = new StreamGeometry();
            using (StreamGeometryContext arrowGeometryContext = ArrowGeometry.Open()) {
                // Closed, filled triangle with corners (2,8), (10,10) and (2,12). Its base sits at
                // x = 2 and spans y 8 to 12 around the line's end, and its tip is at (Size, Size).
                arrowGeometryContext.BeginFigure(new Point(ArrowWidth, ArrowLength), true, true);
                arrowGeometryContext.LineTo(new Point(Size, Size), true, false);
                arrowGeometryContext.LineTo(new Point(ArrowWidth, Size + ArrowWidth), true, false);
            }
            ArrowGeometry.Freeze();


            Pen.Freeze();
        }

        public override IRibItemTemplate Copy() {
            return new ExplosionWavePropagation();
        }

        public override Int32 Code => 175;
        public override String OriginalDisplayName => IoC.LanguageIsEnglish ? "Blast wave spread" : "Распространение взрывной волны";

        public override Boolean HasPropertyEnabled(String propertyName) {
            // A disabled template reports every property as off, and this is checked before the
            // alignment override.
            if (this.IsDisabled) { return false; }
            if (propertyName == IsAlignedAlongSegmentProperty) { return true; }
            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx) {
            if (ctx is null) { throw new ArgumentNullException(nameof(ctx)); }
            // The line is only stroked, while the arrowhead is filled black and outlined with the
            // same 1-unit pen.
            ctx.DrawGeometry(null, Pen, FigureGeometry);
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
        }
    }
}
