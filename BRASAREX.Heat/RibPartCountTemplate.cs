/*
 * Pre-render step that, in heat-model view with the part-count display mode on, recolours a rib's
 * inner pen by its part count on a logarithmic scale.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class RibPartCountTemplate : IRibPreRenderTemplate
    {
        public static Double GradientMaxValue = Math.Log10(5000);

        public double OrderIndex => 100;

        public void Render(IRib rib, System.Windows.Media.DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            if (!IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId)
                || !HeatDisplayModeService.Default.DisplayModeIsEnabled(DisplayPartCountMode.ModeId))
            {
                return;
            }

            var number = RibPartCountIndicator.PartCount(rib);
            if (number == null)
            {
                return;
            }

            // Fewer parts give a higher value: 5000 parts map to 0 and 1 part maps to log10(5000),
            // about 3.7, on a range from 0 to GradientMaxValue.
            var color = RibColorTemplate.ValueColor(GradientMaxValue - Math.Log10(number.Value), GradientMaxValue, 0.0, (int)ColorSchemaEnum.RedWhiteBlue);

            rib.InnerPen = IoC.RenderCache.Pen(rib.InnerPen, IoC.RenderCache.SolidColorBrush(color));
        }
    }
}
