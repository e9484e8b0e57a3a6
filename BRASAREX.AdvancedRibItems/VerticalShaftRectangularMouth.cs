/*
 * Draws the mouth of a vertical shaft with a rectangular section. It is a white 17.5 by 15
 * rectangle whose upper-left half, cut along the diagonal from lower-left to upper-right, is
 * painted black. The triangle is built and frozen once per type and drawn over the rectangle on
 * each render. The item shows only in the vertical-airways display mode and is disabled by
 * default.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class VerticalShaftRectangularMouth : RibItemTemplateBase
    {
        // Определяем статическую StreamGeometry для фигуры
        private static readonly StreamGeometry CornerGeometry;

        // Статический конструктор для инициализации фигуры
        static VerticalShaftRectangularMouth()
        {
            CornerGeometry = new StreamGeometry();

            using (var ctx = CornerGeometry.Open())
            {
                // Construct the black triangle geometry
                ctx.BeginFigure(new Point(-8.75, -7.5), true, true);
                // These corners match the rectangle drawn in OnRender (−8.75..8.75 by −7.5..7.5),
                // so both must change together if the size changes.
                ctx.LineTo(new Point(8.75, -7.5), true, true);
                ctx.LineTo(new Point(-8.75, 7.5), true, true);
            }

            CornerGeometry.Freeze();
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId) && base.IsVisible;
        public override double OrderIndex => 2004;

        public override int Code => 71;
        public override bool GOST => true;
        public override bool IsDisabledByDefault => true;

        public override string OriginalDisplayName => "Устье и сечение вертикального ствола (прямоугольное)";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);
        public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/gesenk.png",
                UriKind.RelativeOrAbsolute);

        public override IRibItemTemplate Copy()
        {
            return new VerticalShaftRectangularMouth();
        }

        /// <summary>
        /// Same 1.512 scale as the ventilation doors and the other shaft mouths in this document.
        /// </summary>
        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.0);

            // Draw the rectangle
            ctx.DrawRectangle(Brushes.White, pen, new Rect(-8.75, -7.5, 17.5, 15));
            // Draw the black triangle
            ctx.DrawGeometry(Brushes.Black, pen, CornerGeometry);
        }
    }
}
