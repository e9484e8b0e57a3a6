/*
 * Colors a rib's inner pen from a value each derived template supplies through DisplayedValue.
 * Render first checks the rib's IgnoresColorTemplates flag and the scene's enabled display modes,
 * then maps the value through the static ValueColor using the template's bounds and color schema,
 * and wraps the result in a cached brush and pen.
 */
#region

using System;
using System.Windows.Media;

#endregion

namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibColorTemplate : RibPreRenderTemplateBase
    {
        #region Overrides of RibPreRenderTemplateBase

        protected abstract Guid DisplayModeId { get; }

        protected abstract double MaxValue { get; }
        protected abstract double MinValue { get; }
        protected abstract int ColorSchema { get; }

        public abstract double DisplayedValue(IRib rib);

        public override double OrderIndex => 5.1;

        #endregion


        /// <summary>
        /// Calculates the color of an assay based on the boundaries and color schema of the template
        /// </summary>
        /// <param name="value">Value to be displayed. If the value is double.NaN, returns White</param>
        public static Color ValueColor(double value, double maxValue, double minValue, int colorSchema)
        {
            if (double.IsNaN(value))
                return Colors.White;
            if (value.CompareTo(maxValue) > 0) value = maxValue;
            if (value.CompareTo(minValue) < 0) value = minValue;
            // This check runs before rng is used, so equal bounds return White instead of dividing
            // by zero.
            if (maxValue.CompareTo(minValue) == 0) return Colors.White;
            //Normalized value: between min and max
            double rng = Math.Abs(maxValue - minValue);
            // diff is 0 at MaxValue and 1 at MinValue; for example min 0, max 10 and value 2.5
            // give diff 0.75.
            double diff = Math.Abs((maxValue - value) / rng);

            switch (colorSchema)
            {
                case (int)ColorSchemaEnum.RedBlue:
                    // Hue runs from 0 (red) at the maximum to 240 (blue) at the minimum; diff 0.75
                    // gives hue 180.
                    double hue = diff * 240;
                    return ColorExtensions.ColorFromAhsb(255, hue, 1.0, 0.5);
                case (int)ColorSchemaEnum.WhiteToRed:
                    // The maximum gives red (255,0,0) and the minimum white; diff 0.75 gives
                    // (255,191,191) once the byte cast truncates 191.25.
                    double aRed = 255 * diff;
                    return Color.FromRgb(255, (byte)aRed, (byte)aRed);
                case (int)ColorSchemaEnum.RedWhiteBlue:
                    // The lower half of the range fades from white at the midpoint to blue
                    // (0,0,255) at the minimum; diff 0.75 gives (127,127,255).
                    if (diff >= 0.5)
                    {
                        byte r = (byte)(255.0 - ((diff - 0.5) * 2.0 * 255.0));
                        return Color.FromRgb(r, r, (byte)255);
                    }
                    // The upper half fades from red at the maximum to white at the midpoint.
                    byte rb = (byte)(diff * 2.0 * 255.0);
                    return Color.FromRgb(255, rb, rb);

                default:
                    return Colors.White;
            }
        }

        public override void Render(IRib rib, DrawingContext ctx)
        {
            // Ribs that ignore color templates get a black pen only while this fixed display mode
            // is enabled; otherwise the next check returns and leaves their pen unchanged.
            if (rib.IgnoresColorTemplates && Scene.HasDisplayModeEnabled(new Guid("018ebb7c-ae36-4298-8e5f-adf3c521fe38")))
            {
                rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(Colors.Black));
                return;
            }
            if (rib.IgnoresColorTemplates) return;

            if (!Scene.HasDisplayModeEnabled(DisplayModeId)) return;

            var displayValue = DisplayedValue(rib);

            // ValueColor would turn NaN into White, but returning here keeps the rib's existing
            // pen instead.
            if (double.IsNaN(displayValue))
                return;

            rib.InnerPen = RenderCache.Pen(rib.InnerPen, RenderCache.SolidColorBrush(ValueColor(displayValue, MaxValue, MinValue, ColorSchema)));
        }
    }
}
