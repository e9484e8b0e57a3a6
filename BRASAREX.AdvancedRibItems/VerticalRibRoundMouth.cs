/*
 * Draws the mouth of a vertical working with a round section. It is a white circle of radius 7.5
 * with a full diameter from lower-left to upper-right and a radius to the upper-left, the same
 * strokes as the square variant. The geometry is built and frozen once and shared by every
 * instance. The item shows only while the vertical-airways display mode is on.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class VerticalRibRoundMouth : RibItemTemplateBase
    {
        // Определяем статическую StreamGeometry для фигуры
        private static readonly StreamGeometry Geometry;

        // Статический конструктор для инициализации фигуры
        static VerticalRibRoundMouth()
        {
            Geometry = new StreamGeometry();

            using (var ctx = Geometry.Open())
            {
                ctx.BeginFigure(new Point(-7.5, 0), true, true);
                // Two clockwise half-arcs, one through the top and one back through the bottom,
                // form the filled, closed circle.
                ctx.ArcTo(new Point(7.5, 0), new Size(7.5, 7.5), 0, false, SweepDirection.Clockwise, true, true);
                ctx.ArcTo(new Point(-7.5, 0), new Size(7.5, 7.5), 0, false, SweepDirection.Clockwise, true, true);

                // p = 7.5 / √2 ≈ 5.303, which puts each (±p, ±p) exactly on the circle at the
                // diagonals.
                var p = 7.5 / Math.Sqrt(2);
                // This figure and the next are unfilled, so they only add strokes: the first a
                // full diameter, the second a radius from the centre to (−p, −p).
                ctx.BeginFigure(new Point(-p, p), false, false);

                ctx.LineTo(new Point(p, -p), true, false);

                ctx.BeginFigure(new Point(0, 0), false, false);

                ctx.LineTo(new Point(-p, -p), true, false);
            }
            
            Geometry.Freeze();
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId)  && base.IsVisible;
        public override double OrderIndex => 2005;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.0);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new VerticalRibRoundMouth();
        }

        public override int Code => 78;
        public override bool GOST => true;
        public override bool IsDisabledByDefault => true;

        public override string OriginalDisplayName => "Устье вертикальной выработки (круглое)";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);
        public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/round_rib_mouth_16.png",
                UriKind.RelativeOrAbsolute);
    }
}
