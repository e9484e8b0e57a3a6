/*
 * Renders a fixed 15×15 square centred on the origin, white with a black 1-unit outline and
 * crossed by both diagonals. The square and its diagonals are one static StreamGeometry built by
 * the static constructor. OnRender draws it unchanged, so the symbol does not depend on the rib.
 * HasPropertyEnabled reports the aligned-along-segment and general-purpose properties as enabled
 * and leaves any other name to the base.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 79
    internal class СечениеВертикальнойВыработкиКвадратное : RibItemTemplateBase
    {
        public override double OrderIndex => 2008;

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);

            ctx.DrawGeometry(Brushes.White, pen, Geometry);
        }

        public override IRibItemTemplate Copy()
        {
            return new СечениеВертикальнойВыработкиКвадратное();
        }

        public override int Code => 79;

        public override string OriginalDisplayName => "Сечение вертикальной выработки (квадратное)";

        private static readonly StreamGeometry Geometry;

        public override string CategoryName => IoC.Language.Text(Common.CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/square_rib_section_16.png");

        static СечениеВертикальнойВыработкиКвадратное()
        {
            Geometry = new StreamGeometry();
            using (StreamGeometryContext c = Geometry.Open())
            {
                // This closed, filled figure starts at corner (-7.5,-7.5). Three LineTo calls plus
                // the closing edge trace the four sides.
                c.BeginFigure(new Point(-7.5, -7.5), true, true);
                c.LineTo(new Point(-7.5, 7.5), true, true);
                c.LineTo(new Point(7.5, 7.5), true, true);
                c.LineTo(new Point(7.5, -7.5), true, true);

                // Each diagonal is a separate open figure with isFilled false, so it adds a stroke
                // but no fill area.
                c.BeginFigure(new Point(-7.5, -7.5), false, false);
                c.LineTo(new Point(7.5, 7.5), true, false);
                c.BeginFigure(new Point(-7.5, 7.5), false, false);
                c.LineTo(new Point(7.5, -7.5), true, false);
            }
        }

        /// <summary>
        /// Both listed names share one true result; every other name falls through to the base
        /// answer.
        /// </summary>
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
