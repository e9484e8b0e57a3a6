/*
 * Draws the mouth symbol of an inclined shaft with a round section. The symbol is a white
 * half-disc of radius 8.75, a black 45-degree wedge inside it, and a vertical line along its flat
 * side. The three drawings are assembled once in the static constructor into one frozen
 * DrawingGroup, and every instance renders that group unchanged. The item shows only while the
 * vertical-airways display mode is on.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ObliqueShaftRoundMouth : RibItemTemplateBase
    {
        // Статическая DrawingGroup для фигуры
        private static readonly DrawingGroup BlackTriangleGeometry;

        static ObliqueShaftRoundMouth()
        {
            BlackTriangleGeometry = new DrawingGroup();
            DrawFigure();
        }

        private static void DrawFigure()
        {
            var radius = 8.75;

            // FirstAngle.
            var streamGeometry = new StreamGeometry();

            using (var ctx = streamGeometry.Open())
            {
                // The arc runs counterclockwise on screen from the bottom point (0, 8.75) to the
                // top (0, −8.75), with y growing downward, so it spans the right half. The figure
                // is open but filled, so the fill still closes along the vertical diameter.
                ctx.BeginFigure(new Point(0, radius), true, false);
                ctx.ArcTo(new Point(0, -radius), new Size(radius, radius), 0, true, SweepDirection.Counterclockwise, true, false);
            }

            var t1 = new GeometryDrawing
            {
                Geometry = streamGeometry,
                Brush = Brushes.White,
                Pen = new Pen(Brushes.Black, 1.0)
            };

            // Second angle.
            var p1 = new Point(0, -radius);
            // Worked point: the cosine and sine of this angle times 8.75 give about (6.19, −6.19).
            // The wedge centre–top–p2 therefore opens 45 degrees into the upper-right quarter.
            var p2 = new Point(Math.Cos(5.497787143782138) * radius, Math.Sin(5.497787143782138) * radius);

            var t2 = new GeometryDrawing()
            {
                Geometry = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
                    {
                        new PathFigure()
                        {
                            StartPoint = new Point(0,0),
                            Segments = new PathSegmentCollection()
                            {
                                new LineSegment(){Point = p1},
                                new LineSegment(){Point = p2},
                                new LineSegment(){Point = new Point(0,0)}
                            }
                        }
                    }
                },

                Pen = new Pen(Brushes.Black, 0.5),
                Brush = Brushes.Black
            };
            

            // line.
            var t3 = new GeometryDrawing()
            {
                Geometry = new LineGeometry(new Point(0, -15), new Point(0, 15)),
                Pen = new Pen(Brushes.Black, 1.0)
            };

            // Children render in insertion order, so the wedge paints over the white half and the
            // line paints over both.
            BlackTriangleGeometry.Children.Add(t1);
            BlackTriangleGeometry.Children.Add(t2);
            BlackTriangleGeometry.Children.Add(t3);
            // Freezing the group also freezes its child drawings, pens and geometries, so the
            // shared group cannot be altered after setup.
            BlackTriangleGeometry.Freeze();
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayVerticalAirwaysMode.ModeId)  && base.IsVisible;
        /// <summary>
        /// 2004.3 places it between VerticalShaftRectangularMouth (2004) and
        /// ObliqueShaftRectangularMouth (2004.5).
        /// </summary>
        public override double OrderIndex => 2004.3;

        public override int Code => 123;
        public override bool GOST => true;
        public override bool IsDisabledByDefault => true;

        public override string OriginalDisplayName => "Устье и сечение наклонного ствола (круглое)";

        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawDrawing(BlackTriangleGeometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new ObliqueShaftRoundMouth();
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VerticalAirwaysId);
        public override Guid? CreationModeId => DisplayVerticalAirwaysMode.ModeId;

        public override double Scale => 1.512;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/inclined_shaft_round_16.png",
                UriKind.RelativeOrAbsolute);
    }
}
