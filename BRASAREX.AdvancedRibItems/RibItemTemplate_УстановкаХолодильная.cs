/*
 * Draws a white rectangle 30 wide whose height is the rib thickness plus 10 above and 10 below,
 * filled with horizontal lines every 5 units mirrored about the centre line. OnRender takes its
 * thickness from RibThickness(). Perimeter rebuilds the same rectangle from the attached rib's
 * Thickness and falls back to the base when there is no rib item or rib. Scale is fixed at 1.512.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 112
    internal class УстановкаХолодильная : RibItemTemplateBase
    {
        public const double DeltaH = 5;

        public override double OrderIndex => 2023;

        public override double Scale => 1.512;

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

        public override void OnRender(DrawingContext ctx)
        {
            // Half of this value plus 10 gives the rectangle's half-height. With a thickness of
            // 10, the rectangle runs from y -15 to 15.
            double thickness = RibThickness();

            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1);

            ctx.DrawRectangle(Brushes.White, pen, new Rect(-15, -thickness / 2 - 10, 30, thickness + 20));

            // With a thickness of 10, lines fall at y = 0, ±5 and ±10. The loop stops before 15,
            // where the border already is.
            for (double y = 0; y < thickness / 2 + 10; y += 5)
            {
                ctx.DrawLine(pen, new Point(-15, y), new Point(15, y));
                ctx.DrawLine(pen, new Point(-15, -y), new Point(15, -y));
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new УстановкаХолодильная();
        }

        public override int Code => 112;

        public override Rect Perimeter()
        {
            if (RibItem == null || RibItem.Rib == null)
            {
                return base.Perimeter();
            }
            // The height comes from Rib.Thickness × 2 / Scale. For example, a Thickness of 7.56
            // gives 7.56 × 2 / 1.512 = 10, so the box spans y -15 to 15.
            double thickness = RibItem.Rib.Thickness * 2.0 / Scale;
            return new Rect(-15, -thickness / 2 - 10, 30, thickness + 20);
        }

        public override string OriginalDisplayName => "Установка холодильная";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/refrigerator.png");
    }
}
