// Stand-in for DynamicDataDisplay's Plotter (outside charting library): the chart's base, holding
// its elements (graphs, axis titles) in Children.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// Chart base; its elements are listed in Children (the XAML content of the chart).
    /// </summary>
    [ContentProperty(nameof(Children))]
    public abstract class Plotter : ContentControl
    {
        protected Plotter()
        {
            Children.CollectionChanged += (sender, e) => OnChildrenChanged();
        }

        public ObservableCollection<UIElement> Children { get; } = new ObservableCollection<UIElement>();

        /// <summary>
        /// Places the elements of Children after each change.
        /// </summary>
        protected abstract void OnChildrenChanged();
    }
}
