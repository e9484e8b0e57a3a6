/*
 * Draws a fixed-size symbol with Scale fixed at 1.512. It is a white 25×5 bar from y -9.5 to -4.5,
 * with a black outline and a diagonal from its lower-left corner to its upper-right corner.
 * Perimeter returns a 25×20 box from y -10 to 10 once a rib item with a rib is attached, and the
 * base area otherwise. The display name switches on IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;
using System.Windows;

namespace BRASAREX.AdvancedRibItems
{
    // Id: 7
    internal class ПриводКонвейера : RibItemTemplateBase
    {
        public override double OrderIndex => 2028;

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

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            Pen pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 1, PenLineCap.Round, PenLineCap.Round);

            ctx.DrawRectangle(Brushes.White, pen, new Rect(-12.5, -9.5, 25.0, 5));

            // The line runs corner to corner: (-12.5,-4.5) is the bar's lower-left corner and
            // (12.5,-9.5) its upper-right corner.
            ctx.DrawLine(pen, new Point(-12.5, -4.5), new Point(12.5, -9.5));
        }

        public override Rect Perimeter()
        {
            // Without an attached rib item and rib, the base answer is used.
            if (RibItem == null || RibItem.Rib == null)
            {
                return base.Perimeter();
            }

            // The box is taller than the drawn 5-high bar and spans y -10 to 10, so the bounds are
            // symmetric about the origin.
            return new Rect(-12.5, -10, 25.0, 20);
        }

        public override IRibItemTemplate Copy()
        {
            return new ПриводКонвейера();
        }

        public override int Code => 7;

        public override string OriginalDisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Conveyor drive";
                }
                return "Привод конвейера";
            }
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override Guid? CreationModeId => GeneralObjectDisplayModeId;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a7.png");
    }
}
