// Stands in for Wpf.Controls.TabItem: a tab item painted with its tab control's brushes.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Wpf.Controls
{
    public class TabItem : System.Windows.Controls.TabItem
    {
        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            UpdateBackground();
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            UpdateBackground();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            UpdateBackground();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            UpdateBackground();
        }

        internal void UpdateBackground()
        {
            if (!(ItemsControl.ItemsControlFromItemContainer(this) is TabControl owner))
            {
                return;
            }
            var brush = IsSelected ? owner.TabItemSelectedBackground
                : IsMouseOver ? owner.TabItemMouseOverBackground
                : owner.TabItemNormalBackground;
            if (brush != null)
            {
                Background = brush;
            }
        }
    }
}
