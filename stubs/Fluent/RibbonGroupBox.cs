// Stands in for Fluent.RibbonGroupBox: a captioned group of ribbon controls laid out in a row.
using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    public class RibbonGroupBox : HeaderedItemsControl
    {
        static RibbonGroupBox()
        {
            // The template is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RibbonGroupBox), new FrameworkPropertyMetadata(typeof(RibbonGroupBox)));
        }
    }
}
