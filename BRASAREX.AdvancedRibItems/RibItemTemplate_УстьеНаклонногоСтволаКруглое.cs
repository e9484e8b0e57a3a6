/*
 * Draws a circle of radius 7.5 centred at (-5,0), cut by a vertical line at x = -5 spanning y -15
 * to 15. Only the circle's right half is painted: white, with a black triangle over part of it.
 * Two nested clips do this. A rectangle keeps x between -5 and 3.5, and a circle keeps the fills
 * inside the disc. The outline is drawn after popping only the inner clip, so it shows as a right
 * half. Scale is 1.512.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 123
    internal class УстьеНаклонногоСтволаКруглое : RibItemTemplateBase
    {
        public override double OrderIndex => 2004.3;

        public override int Code => 123;

        public override string OriginalDisplayName => "Устье и сечение наклонного ствола (круглое)";

        private static readonly StreamGeometry BlackTriangleGeometry;

        static УстьеНаклонногоСтволаКруглое()
        {
            BlackTriangleGeometry = new StreamGeometry();
            using (StreamGeometryContext c = BlackTriangleGeometry.Open())
            {
                // The triangle (-12.5,-7.5), (2.5,-7.5), (-12.5,7.5) is the upper-left half of the
                // circle's bounding square; its long edge passes through the centre (-5,0). After
                // clipping, only the part right of x = -5 and inside the circle shows.
                c.BeginFigure(new Point(-12.5, -7.5), true, true);
                c.LineTo(new Point(2.5, -7.5), true, true);
                c.LineTo(new Point(-12.5, 7.5), true, true);
            }
            BlackTriangleGeometry.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            // The outer clip covers x -5 to 3.5 and y ±8.5. That reaches past the outline's outer
            // edge at x 3 and y ±8, so the 1-unit pen is not cut there.
            ctx.PushClip(new RectangleGeometry(new Rect(-5, -8.5, 8.5, 17)));
            ctx.PushClip(new EllipseGeometry(new Point(-5, 0), 7.5, 7.5));
            // The white backing spans x -5 to 2.5, exactly the circle's right half, before the
            // circle clip trims its corners.
            ctx.DrawRectangle(Brushes.White, null, new Rect(-5, -7.5, 7.5, 15));
            ctx.DrawGeometry(Brushes.Black, null, BlackTriangleGeometry);
            ctx.Pop();
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);
            // Drawn under the outer clip only, so just the right half of the outline appears.
            ctx.DrawEllipse(null, pen, new Point(-5, 0), 7.5, 7.5);
            // Each Pop removes one pushed clip. After both pops the line below is drawn unclipped.
            ctx.Pop();

            // A 30-unit vertical line through the circle's centre.
            ctx.DrawLine(pen, new Point(-5, -15), new Point(-5, 15));
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            switch (propertyName)
            {
                case IsGeneralPurposeProperty:
                case IsAlignedAlongSegmentProperty:
                    return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            return new УстьеНаклонногоСтволаКруглое();
        }

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override double Scale => 1.512;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/inclined_shaft_round_16.png");
    }
}
