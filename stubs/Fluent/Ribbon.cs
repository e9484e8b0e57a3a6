// Stands in for Fluent.Ribbon: the application menu, the contextual group captions and the tabs.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace Fluent
{
    public class Ribbon : ContentControl
    {
        private readonly ContentControl _menuHost = new ContentControl();
        private readonly TabControl _tabControl = new TabControl();

        public Ribbon()
        {
            var groups = new ItemsControl
            {
                ItemsSource = ContextualGroups,
                ItemsPanel = RibbonTabItem.HorizontalPanel(),
                HorizontalAlignment = HorizontalAlignment.Right
            };
            _tabControl.ItemsSource = Tabs;
            _tabControl.SelectionChanged += (o, e) =>
            {
                // Selection changes of controls inside the tabs bubble through here too.
                if (e.OriginalSource == _tabControl)
                {
                    SelectedTabChanged?.Invoke(this, e);
                }
            };
            var panel = new DockPanel();
            DockPanel.SetDock(_menuHost, Dock.Left);
            DockPanel.SetDock(groups, Dock.Top);
            panel.Children.Add(_menuHost);
            panel.Children.Add(groups);
            panel.Children.Add(_tabControl);
            Content = panel;
        }

        public ObservableCollection<RibbonTabItem> Tabs { get; } = new ObservableCollection<RibbonTabItem>();

        public ObservableCollection<RibbonContextualTabGroup> ContextualGroups { get; } = new ObservableCollection<RibbonContextualTabGroup>();

        /// <summary>Shown to the left of the tabs (the backstage).</summary>
        public UIElement Menu
        {
            get => (UIElement)_menuHost.Content;
            set => _menuHost.Content = value;
        }

        public RibbonTabItem SelectedTabItem
        {
            get => (RibbonTabItem)_tabControl.SelectedItem;
            set => _tabControl.SelectedItem = value;
        }

        public int SelectedTabIndex
        {
            get => _tabControl.SelectedIndex;
            set => _tabControl.SelectedIndex = value;
        }

        public event SelectionChangedEventHandler SelectedTabChanged;

        /// <summary>
        /// This ribbon has no quick access toolbar and cannot be minimized, so it has no state to keep.
        /// </summary>
        public void LoadState()
        {
        }

        /// <inheritdoc cref="LoadState"/>
        public void SaveState()
        {
        }
    }
}
