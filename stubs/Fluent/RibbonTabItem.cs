// Stands in for Fluent.RibbonTabItem: a ribbon tab that shows its group boxes side by side.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Fluent
{
    [ContentProperty(nameof(Groups))]
    public class RibbonTabItem : TabItem
    {
        public RibbonTabItem()
        {
            Content = new ItemsControl { ItemsSource = Groups, ItemsPanel = HorizontalPanel() };
        }

        public ObservableCollection<RibbonGroupBox> Groups { get; } = new ObservableCollection<RibbonGroupBox>();

        /// <summary>The contextual group the tab belongs to, or null.</summary>
        public RibbonContextualTabGroup Group { get; set; }

        internal static ItemsPanelTemplate HorizontalPanel()
        {
            var panel = new System.Windows.FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            return new ItemsPanelTemplate(panel);
        }
    }
}
