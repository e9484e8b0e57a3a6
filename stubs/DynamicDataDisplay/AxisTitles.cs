// Stand-in for DynamicDataDisplay's HorizontalAxisTitle and VerticalAxisTitle (outside charting
// library): captions that the chart places under and left of its plot area.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// Caption under the plot area.
    /// </summary>
    public class HorizontalAxisTitle : ContentControl
    {
        public HorizontalAxisTitle()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            Margin = new Thickness(2);
        }
    }

    /// <summary>
    /// Caption left of the plot area, turned to read upwards.
    /// </summary>
    public class VerticalAxisTitle : ContentControl
    {
        public VerticalAxisTitle()
        {
            VerticalAlignment = VerticalAlignment.Center;
            Margin = new Thickness(2);
            LayoutTransform = new RotateTransform(-90);
        }
    }
}
