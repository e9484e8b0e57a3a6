/*
 * Makes a TreeView's selected item bindable in both directions: the tree's SelectedItemChanged
 * event copies the new item into the SelectedItem dependency property, and a value written to that
 * property marks the item selected only when the value is itself a TreeViewItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace BRASAREX.UI.Behaviors
{
    /// <summary>
    ///     <see href="http://stackoverflow.com/questions/1043404/bindable-selecteditem-in-a-multitreeview"/>
    /// </summary>
    public class BindableSelectedItemBehavior : Behavior<TreeView>
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(BindableSelectedItemBehavior), new UIPropertyMetadata(null, OnSelectedItemChanged));

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A plain data item is ignored here, so setting SelectedItem from a view model to such
            // an item selects nothing in the tree.
            if (e.NewValue is TreeViewItem item)
            {
                item.SetValue(TreeViewItem.IsSelectedProperty, true);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (AssociatedObject != null)
            {
                AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
            }
        }

        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Writing the property also runs OnSelectedItemChanged, which re-selects the item when
            // it is a TreeViewItem.
            SelectedItem = e.NewValue;
        }
    }
}
