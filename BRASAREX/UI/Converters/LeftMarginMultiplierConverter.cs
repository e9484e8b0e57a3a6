/*
 * Indents tree view items by nesting level: the converter counts a TreeViewItem's item ancestors
 * and returns a left margin of Length per level.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace BRASAREX.UI.Converters
{
    /// <summary>
    /// Converter for the tree view item margin
    /// </summary>
    public class LeftMarginMultiplierConverter : IValueConverter
    {
        public double Length { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as TreeViewItem;
            if (item == null)
                return new Thickness(0);
              
            var count = item.GetDepth();
            // With Length 19, an item two levels deep gets a left margin of 38.
            var marg = new Thickness(Length * count, 0, 0, 0);
            return marg;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public static class TreeViewItemExtensions
    {
        public static int GetDepth(this TreeViewItem item)              
        {
            TreeViewItem parent;
            // The loop body returns at once, so it acts as a single test. Depth is the parent's
            // depth plus one, recursing up to a top-level item at 0.
            while ((parent = GetParent(item)) != null)
            {
                return parent.GetDepth() + 1;
            }
            return 0;
        }

        private static TreeViewItem GetParent(TreeViewItem item)
        {
            var parent = VisualTreeHelper.GetParent(item);

            // Climbs past elements that are not items. Reaching the TreeView or the top of the
            // visual tree yields null, which marks a top-level item.
            while (!(parent is TreeViewItem || parent is TreeView))
            {
                if (parent == null) return null;
                parent = VisualTreeHelper.GetParent(parent);
            }
            
            return parent as TreeViewItem;
        }
    }
}
