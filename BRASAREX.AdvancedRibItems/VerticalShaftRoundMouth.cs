/*
 * Draws the mouth of a vertical shaft with a round section: a black disc of radius 8.75 with a
 * white half-disc of radius 7.75 laid over it. This leaves a black one-unit rim and a black
 * upper-left half. Both drawings go into one frozen DrawingGroup in the static constructor, and
 * every instance shares that group. The item shows only while the vertical-airways display mode is
 * on.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class VerticalShaftRoundMouth : RibItemTemplateBase
    {
        // Статическая DrawingGroup для фигуры
        private static readonly DrawingGroup Geometry;

        static VerticalShaftRoundMouth()
        {
            Geometry = new DrawingGroup();
            DrawFigure();
        }

        private static void DrawFigure()
        {
            var ellipse = new GeometryDrawing
            {
                Geometry = new EllipseGeometry(new Point(0, 0), 8.75, 8.75),
                Brush = Brushes.Black
            };

            // I need a white figure that always has line width equal to 1 pixel.
            var radius = 8.75 - 1;
            // p1 at 0.75π is about (−5.48, 5.48) and p2 at 1.75π is about (5.48, −5.48). They are
            // opposite ends of a diameter, so the arc is an exact half circle.
            var p1 = new Point(Math.Cos(Math.PI * 0.75) * radius, Math.Sin(Math.PI * 0.75) * radius);
            var p2 = new Point(Math.Cos(Math.PI * 1.75) * radius, Math.Sin(Math.PI * 1.75) * radius);

            var streamGeometry = new StreamGeometry();

            using (var ctx = streamGeometry.Open())
            {
                ctx.BeginFigure(p1, true, false);
                // Counterclockwise on screen, with y growing downward, the arc goes from
                // lower-left through the bottom and right to upper-right. The open but filled
                // figure closes along that diameter, giving the white lower-right half.
                ctx.ArcTo(p2, new Size(radius, radius), 0, true, SweepDirection.Counterclockwise, true, false);
            }

            var whiteEllipse = new GeometryDrawing
            {
                Geometry = streamGeometry,
                Brush = Brushes.White
            };

            // Order matters: the black disc goes in first, then the white half is drawn over it.
            Geometry.Children.Add(ellipse);
            Geometry.Children.Add(whiteEllipse);
            Geometry.Freeze();
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId)  && base.IsVisible;
        public override double OrderIndex => 2003;

        public override int Code => 36;
        public override bool GOST => true;
        public override bool IsDisabledByDefault => true;

        public override string OriginalDisplayName => "Устье и сечение вертикального ствола (круглое)";

        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawDrawing(Geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new VerticalShaftRoundMouth();
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);
        public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

        public override double Scale => 1.512;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a36.png",
                UriKind.RelativeOrAbsolute);
    }
}
