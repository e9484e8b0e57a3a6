// Stands in for Wpf.Controls.TabControl: a tab control whose tab headers take the brushes set on it.
using System.Windows;
using System.Windows.Media;

namespace Wpf.Controls
{
    /// <summary>
    /// Tabs can't be added, deleted or picked from a list by the user here, which is what false
    /// asks of AllowAddNew, AllowDelete and DisplayTabComboBox; SelectNewTabOnCreate likewise.
    /// </summary>
    public class TabControl : System.Windows.Controls.TabControl
    {
        public bool AllowAddNew { get; set; }

        public bool AllowDelete { get; set; }

        public bool DisplayTabComboBox { get; set; }

        public bool SelectNewTabOnCreate { get; set; }

        public Brush TabItemNormalBackground { get; set; }

        public Brush TabItemMouseOverBackground { get; set; }

        public Brush TabItemSelectedBackground { get; set; }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            (element as TabItem)?.UpdateBackground();
        }
    }
}
