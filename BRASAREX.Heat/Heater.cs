/*
 * Heater symbol for the heat model: OnRender draws an outlined rectangle split into vertical
 * strips whose height follows the rib's thickness, and the class adds the along-segment alignment
 * property to the shared HeatModelSource rules.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    internal class Heater : HeatModelSource
    {
        public const int CodeValue = 84;

        public override double Scale => 2.268;

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            // Half-height of every rectangle. With rib checks on, Rib.Thickness is divided by
            // Scale and 6.66 is added, so a thickness of 4.536 gives 4.536 / 2.268 + 6.66 = 8.66;
            // otherwise it is a fixed 6.0.
            double thickness = CheckRibProperties && RibItem != null && RibItem.Rib != null
                ? RibItem.Rib.Thickness / Scale + 6.66
                : 6.0;

            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 0.66);
            ctx.DrawRectangle(Brushes.White, pen, new Rect(-10, -thickness, 20, 2.0 * thickness));
            // Inner frame spans x -6.66 to 6.67; the two strips below cover -3.33 to 0 and 3.33 to
            // 6.66, all over the same height.
            ctx.DrawRectangle(null, pen, new Rect(-6.66, -thickness, 13.33, 2.0 * thickness));
            ctx.DrawRectangle(null, pen, new Rect(-3.33, -thickness, 3.33, 2.0 * thickness));
            ctx.DrawRectangle(null, pen, new Rect(3.33, -thickness, 3.33, 2.0 * thickness));
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Disabled still wins over the extra property enabled here.
            if (IsDisabled) return false;

            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            return new Heater();
        }

        public override int Code => CodeValue;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Heater" : "Установка калориферная";

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a35.png");
    }
}
