/*
 * Draws an X of two round-capped black strokes whose half-span follows the rib's inner thickness,
 * so the mark grows with the rib it is placed on. Perimeter reports a square bounding area derived
 * from the rib's Thickness less BorderThickness, widened by √2. HasPropertyEnabled turns on the
 * aligned-along-segment, bulkhead, not-passable and blockage properties. CreationModeId ties the
 * template to BulkheadDisplayModeId.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 15
    internal class ПогашеннаяВыработка : RibItemTemplateBase
    {
        public override double OrderIndex => 2024;

        public override bool HasPropertyEnabled(string propertyName)
        {
            switch (propertyName)
            {
                case IsAlignedAlongSegmentProperty:
                case IsBulkheadProperty:
                case IsNotPassableProperty:
                case IsBlockageProperty:
                    return true;
            }
            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx)
        {
            // Half-span of each stroke. With an inner thickness of 4, the lines run from (4,-4) to
            // (-4,4) and from (4,4) to (-4,-4).
            double thickness = RibInnerThickness();

            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1.512, PenLineCap.Round, PenLineCap.Round);

            ctx.DrawLine(pen, new Point(thickness, -thickness), new Point(-thickness, thickness));
            ctx.DrawLine(pen, new Point(thickness, thickness), new Point(-thickness, -thickness));
        }

        public override Rect Perimeter()
        {
            // Works from the rib width without its border. For example, Thickness 5 and
            // BorderThickness 1 give 4, and 4 × √2 ≈ 5.66 is used as the offset and twice that
            // as the size.
            double thickness = RibItem.Rib.Thickness - RibItem.Rib.BorderThickness;

            double sqrt2 = Math.Sqrt(2.0);

            // The square is centred on the origin, like the X, which is drawn about (0,0).
            return new Rect(-thickness * sqrt2, -thickness * sqrt2, 2 * thickness * sqrt2, 2 * thickness * sqrt2);
        }

        public override IRibItemTemplate Copy()
        {
            return new ПогашеннаяВыработка();
        }

        public override string OriginalDisplayName { get => "Выработка погашенная недействующая"; }

        public override int Code => 15;

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override Guid? CreationModeId => BulkheadDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a15.png");
    }
}
