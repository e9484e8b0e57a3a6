/*
 * Draws the mouth symbol of an inclined shaft with a rectangular section. The symbol is a white
 * 12.5 by 20 rectangle, a vertical line along its left edge that overshoots it, and a black
 * triangle over one half. The triangle geometry is built and frozen once per type and shared by
 * every instance. The item shows only while the vertical-airways display mode is on.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ObliqueShaftRectangularMouth : RibItemTemplateBase
    {
        // Определяем статическую StreamGeometry для фигуры
        private static readonly StreamGeometry BlackTriangleGeometry;

        // Статический конструктор для инициализации фигуры
        static ObliqueShaftRectangularMouth()
        {
            BlackTriangleGeometry = new StreamGeometry();

            using (var ctx = BlackTriangleGeometry.Open())
            {
                // Construct the black triangle geometry
                ctx.BeginFigure(new Point(-6.25, -10), true, true);
                // The three corners (top-left, top-right and bottom-left, with y growing downward)
                // cut the rectangle along its diagonal, so the triangle covers the upper-left
                // half.
                ctx.LineTo(new Point(6.25, -10), true, true);
                ctx.LineTo(new Point(-6.25, 10), true, true);
            }

            // Frozen geometry cannot change afterwards, which lets every instance share it.
            BlackTriangleGeometry.Freeze();
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId) && base.IsVisible;
        // после прямоугольного
        public override double OrderIndex => 2004.5;

        public override int Code => 122;
        public override bool GOST => true;
        public override bool IsDisabledByDefault => true;

        public override string OriginalDisplayName => "Устье и сечение наклонного ствола (прямоугольное)";

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.0);

            // Draw the rectangle
            ctx.DrawRectangle(Brushes.White, pen, new Rect(-6.25, -10, 12.5, 20));
            // The line reaches y = ±15, five units beyond the rectangle's top and bottom. The
            // triangle is drawn last, so it lies over both.
            ctx.DrawLine(pen, new Point(-6.25, -15), new Point(-6.25, 15));
            // Draw the black triangle
            ctx.DrawGeometry(Brushes.Black, pen, BlackTriangleGeometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new ObliqueShaftRectangularMouth();
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);
        public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

        public override double Scale => 1.512;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/inclined_shaft_square_16.png",
                UriKind.RelativeOrAbsolute);
    }
}
