/*
 * Keeps the legend's bands and a gradient that paints them as equal, hard-edged stripes, and
 * rebuilds both on each Refresh. Refresh also gives every band one decimal count chosen from the
 * spread of all bounds, so the labels share a precision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    public class ColorLegendControlVM : ViewModelBase
    {
        private readonly SmartCollection<ColorIndication> _colorIndications = new SmartCollection<ColorIndication>();
        private readonly GradientStopCollection _gradientStops = new GradientStopCollection();

        public void Refresh(IEnumerable<ColorIndication> colorIndications)
        {
            _colorIndications.Clear();
            _colorIndications.AddRange(colorIndications);

            _gradientStops.Clear();
            var count = _colorIndications.Count;
            if (count > 0)
            {
                var width = 1.0 / count;
                var pos = 0.0;
                // A missing bound counts as 0 here, so it pulls the range toward zero.
                var maxValue = _colorIndications.Max(i =>
                    Math.Max(i.MinBoundaryValue.GetValueOrDefault(), i.MaxBoundaryValue.GetValueOrDefault())
                );
                var minValue = _colorIndications.Min(i =>
                    Math.Min(i.MinBoundaryValue.GetValueOrDefault(), i.MaxBoundaryValue.GetValueOrDefault())
                );
                var digitsAfterComma = DigitsAfterCommaForDisplay(maxValue, minValue);
                foreach (var colorIndication in _colorIndications)
                {
                    // Two stops of the same color at each end of a slot give sharp edges instead
                    // of blends; e.g. 4 bands give width 0.25 and stops at 0 and 0.25, then 0.25
                    // and 0.5, and so on.
                    _gradientStops.Add(new GradientStop(colorIndication.Color, pos));
                    pos += width;
                    _gradientStops.Add(new GradientStop(colorIndication.Color, pos));
                    colorIndication.DigitsAfterComma = digitsAfterComma;
                }
            }
            // Raised even for empty input, which leaves both collections cleared.
            RaisePropertyChanged("ColorIndications");
            RaisePropertyChanged("GradientStops");
        }

        private static int DigitsAfterCommaForDisplay(double maxValue, double minValue)
        {
            var diff = maxValue - minValue;
            // Wider ranges get fewer decimals: a diff of at least 5 gives 0, at least 1 gives 1,
            // at least 0.1 gives 2, at least 0.01 gives 3, at least 0.001 gives 4, and anything
            // smaller gives 5. For example, bounds from 0 to 0.5 give 2.
            return diff >= 0.1 ?
                diff >= 5.0 ? 0 :
                diff >= 1 ? 1 : 2 :
                diff >= 0.01 ? 3 : diff >= 0.001 ? 4 : 5
                    ;
        }

        public SmartCollection<ColorIndication> ColorIndications
        {
            get { return _colorIndications; }
        }

        public GradientStopCollection GradientStops
        {
            get { return _gradientStops; }
        }
    }
}
