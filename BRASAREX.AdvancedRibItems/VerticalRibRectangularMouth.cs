/*
 * Draws the mouth of a vertical working with a square section. It is a white 15 by 15 square
 * crossed by the diagonal from lower-left to upper-right and by a half-diagonal from the centre to
 * the upper-left corner. The geometry is built and frozen once in the static constructor and
 * shared by every instance. The item shows only while the vertical-airways display mode is on.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class VerticalRibRectangularMouth : RibItemTemplateBase
    {
        // Определяем статическую StreamGeometry для фигуры
        private static readonly StreamGeometry Geometry;

        // Статический конструктор для инициализации фигуры
        static VerticalRibRectangularMouth()
        {
            Geometry = new StreamGeometry();

            using (var ctx = Geometry.Open())
            {
                // First figure: the lower-right half of the square. Its closing edge runs from the
                // upper-right corner back to the centre, which strokes that half of the diagonal.
                ctx.BeginFigure(new Point(0, 0), true, true);
                ctx.LineTo(new Point(-7.5, 7.5), true, true);
                ctx.LineTo(new Point(7.5, 7.5), true, true);
                ctx.LineTo(new Point(7.5, -7.5), true, true);
                // The second and third figures are the top and left triangles meeting at the
                // centre. Together with the first they tile the square without overlap, so the
                // even-odd fill that StreamGeometry uses by default still paints all of it white.
                ctx.BeginFigure(new Point(7.5, -7.5), true, true);
                ctx.LineTo(new Point(-7.5, -7.5), true, true);
                ctx.LineTo(new Point(0, 0), true, true);
                ctx.BeginFigure(new Point(0, 0), true, true);
                ctx.LineTo(new Point(-7.5, -7.5), true, true);
                ctx.LineTo(new Point(-7.5, 7.5), true, true);
            }

            Geometry.Freeze();
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId) && base.IsVisible;
        public override double OrderIndex => 2006;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.0);
            ctx.DrawGeometry(Brushes.White, pen, Geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new VerticalRibRectangularMouth();
        }

        public override int Code => 77;
        public override bool GOST => true;
        public override bool IsDisabledByDefault => true;

        public override string OriginalDisplayName => "Устье вертикальной выработки (квадратное)";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);
        public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/square_rib_mouth_16.png",
                UriKind.RelativeOrAbsolute);
    }
}
