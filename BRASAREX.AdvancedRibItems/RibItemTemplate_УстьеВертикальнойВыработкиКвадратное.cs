/*
 * Draws a fixed 15×15 square centred on the origin, split into three white, black-outlined pieces
 * that meet at the centre. The pieces are built once into a static, frozen StreamGeometry by the
 * static constructor. OnRender draws them with a white fill and a 1-unit black pen.
 * HasPropertyEnabled enables the aligned-along-segment and general-purpose properties and passes
 * all other names to the base.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 77
    internal class УстьеВертикальнойВыработкиКвадратное : RibItemTemplateBase
    {
        public override double OrderIndex => 2006;

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);

            ctx.DrawGeometry(Brushes.White, pen, Geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new УстьеВертикальнойВыработкиКвадратное();
        }

        public override int Code => 77;

        public override string OriginalDisplayName => "Устье вертикальной выработки (квадратное)";

        private static readonly StreamGeometry Geometry;

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/square_rib_mouth_16.png");

        static УстьеВертикальнойВыработкиКвадратное()
        {
            Geometry = new StreamGeometry();
            using (StreamGeometryContext c = Geometry.Open())
            {
                // The first piece is the half of the square on the (7.5,7.5) side of the diagonal
                // from (-7.5,7.5) to (7.5,-7.5). The centre point sits on that diagonal, so the
                // half is split where the other pieces meet it.
                c.BeginFigure(new Point(0, 0), true, true);
                c.LineTo(new Point(-7.5, 7.5), true, true);
                c.LineTo(new Point(7.5, 7.5), true, true);
                c.LineTo(new Point(7.5, -7.5), true, true);

                // The second piece is the top quarter: a triangle from the top edge down to the
                // centre.
                c.BeginFigure(new Point(7.5, -7.5), true, true);
                c.LineTo(new Point(-7.5, -7.5), true, true);
                c.LineTo(new Point(0, 0), true, true);

                // The third piece is the left quarter, which completes the square. Together the
                // outlines of the three pieces draw lines from the centre to three corners:
                // (-7.5,7.5), (7.5,-7.5) and (-7.5,-7.5).
                c.BeginFigure(new Point(0, 0), true, true);
                c.LineTo(new Point(-7.5, -7.5), true, true);
                c.LineTo(new Point(-7.5, 7.5), true, true);
            }
            // Freezing makes the shared geometry read-only, so all instances can render it without
            // copying.
            Geometry.Freeze();
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            switch (propertyName)
            {
                case IsAlignedAlongSegmentProperty:
                case IsGeneralPurposeProperty:
                    return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }
    }
}
