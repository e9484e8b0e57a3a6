/*
 * Draws a white 12.5×20 rectangle centred on the origin with a black outline and a black triangle
 * over its upper-left half. A vertical line follows its left edge and extends 5 units past the top
 * and bottom. The triangle is a static, frozen StreamGeometry built once by the static
 * constructor. OnRender draws it last, so it covers the rectangle fill. Scale is 1.512, and
 * HasPropertyEnabled turns on the general-purpose and aligned-along-segment properties.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 122
    internal class УстьеНаклонногоСтволаПрямоугольное : RibItemTemplateBase
    {
        public override double OrderIndex => 2004.5;

        public override int Code => 122;

        public override string OriginalDisplayName => "Устье и сечение наклонного ствола (прямоугольное)";

        private static readonly StreamGeometry BlackTriangleGeometry;

        static УстьеНаклонногоСтволаПрямоугольное()
        {
            BlackTriangleGeometry = new StreamGeometry();
            using (StreamGeometryContext c = BlackTriangleGeometry.Open())
            {
                // The triangle joins the top-left and top-right corners to the bottom-left corner.
                // Its long edge is the rectangle's diagonal, so it covers half the rectangle.
                c.BeginFigure(new Point(-6.25, -10), true, true);
                c.LineTo(new Point(6.25, -10), true, true);
                c.LineTo(new Point(-6.25, 10), true, true);
            }
            BlackTriangleGeometry.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);

            ctx.DrawRectangle(Brushes.White, pen, new Rect(-6.25, -10, 12.5, 20));

            // Runs along the left edge x = -6.25 from y -15 to 15, 5 units past the rectangle at
            // each end.
            ctx.DrawLine(pen, new Point(-6.25, -15), new Point(-6.25, 15));

            // The triangle is stroked with the same pen, so its outline retraces the left and top
            // edges and adds the diagonal.
            ctx.DrawGeometry(Brushes.Black, pen, BlackTriangleGeometry);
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
            return new УстьеНаклонногоСтволаПрямоугольное();
        }

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override double Scale => 1.512;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/inclined_shaft_square_16.png");
    }
}
