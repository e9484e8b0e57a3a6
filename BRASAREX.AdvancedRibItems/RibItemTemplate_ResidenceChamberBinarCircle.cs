/*
 * Renders a fixed-size symbol: a white disc of radius 7.5 centred on the origin with a black
 * outline, crossed by two diagonals. The shape is built once by the static constructor into a
 * shared StreamGeometry. OnRender only draws that geometry, so every instance draws the same shape
 * whatever rib it sits on. HasPropertyEnabled turns on the aligned-along-segment and
 * general-purpose properties and passes any other name to the base.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 80
    internal class СечениеВертикальнойВыработкиКруглое : RibItemTemplateBase
    {
        public override double OrderIndex => 2007;

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);

            ctx.DrawGeometry(Brushes.White, pen, Geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new СечениеВертикальнойВыработкиКруглое();
        }

        public override int Code => 80;

        public override string OriginalDisplayName => "Сечение вертикальной выработки (круглое)";

        /// <summary>
        /// Shared by all instances. It is assigned once in the static constructor before any
        /// instance can render.
        /// </summary>
        private static readonly StreamGeometry Geometry;

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/round_rib_section_16.png");

        static СечениеВертикальнойВыработкиКруглое()
        {
            Geometry = new StreamGeometry();
            using (StreamGeometryContext c = Geometry.Open())
            {
                // This is a closed, filled figure. Two clockwise half arcs of radius 7.5, from
                // (-7.5,0) to (7.5,0) and back, make the full circle, because one ArcTo cannot end
                // where it starts.
                c.BeginFigure(new Point(-7.5, 0), true, true);
                c.ArcTo(new Point(7.5, 0), new Size(7.5, 7.5), 0, false, SweepDirection.Clockwise, true, true);
                c.ArcTo(new Point(-7.5, 0), new Size(7.5, 7.5), 0, false, SweepDirection.Clockwise, true, true);
                // 7.5/√2 ≈ 5.30 puts each diagonal's ends on the circle at 45°, since 5.30² +
                // 5.30² ≈ 7.5².
                Double offset = 7.5 / Math.Sqrt(2.0);
                // The diagonals are open figures with isFilled false, so the white brush fills
                // only the circle and the diagonals are only stroked.
                c.BeginFigure(new Point(-offset, offset), false, false);
                c.LineTo(new Point(offset, -offset), true, false);
                c.BeginFigure(new Point(offset, offset), false, false);
                c.LineTo(new Point(-offset, -offset), true, false);
            }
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
