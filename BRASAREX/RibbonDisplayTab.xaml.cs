using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Fluent;

namespace BRASAREX
{
    /// <summary>
    /// Вкладка ленты с сохранёнными настройками отображения и режимами отображения сцены по категориям
    /// </summary>
    internal partial class RibbonDisplayTab : RibbonTabItem, IRibbonTab
    {
        public static readonly Guid IdValue = new Guid("e3a7c915-6b2d-4f08-a4c1-9d5e2b7f8a60");

        public Guid Id => IdValue;

        public RibbonDisplayTab()
        {
            InitializeComponent();
            Header = IoC.Language.Text(RibbonDisplayTabText.HeaderId);
            _gSettings.Header = IoC.Language.Text(RibbonDisplayTabText.SettingsId);
            DataContext = RibbonDisplayTabVM.Default;
            // A group per category, in CategoryIndex order; a toggle per mode shown in the UI.
            foreach (var category in IoC.Scene.DisplayModes.Where(m => m.IsUIVisible).GroupBy(m => m.CategoryId).OrderBy(c => c.First().CategoryIndex))
                Groups.Add(new RibbonGroupBox
                {
                    Header = new StackPanel
                    {
                        Orientation = Orientation.Horizontal,
                        Children = { new System.Windows.Controls.Image { Source = category.First().LargeCategoryIcon, Width = 16, Height = 16 }, new TextBlock { Text = category.First().CategoryName } }
                    },
                    ItemsSource = category.OrderBy(m => m.GroupIndex).ThenBy(m => m.OrderIndex).ToList(),
                    ItemsPanel = (ItemsPanelTemplate)Resources["DisplayModesPanel"],
                    ItemTemplate = (DataTemplate)Resources["DisplayModeTemplate"]
                });
        }

        /// <summary>
        /// The scene switches the mode, as the modes' own commands do, so those who listen to its
        /// display modes hear of it.
        /// </summary>
        private void DisplayModeClick(object sender, RoutedEventArgs e)
        {
            var mode = (ISceneDisplayMode)((FrameworkElement)sender).DataContext;
            if (mode.IsEnabled)
                IoC.Scene.DisableDisplayMode(mode.Id);
            else
                IoC.Scene.EnableDisplayMode(mode.Id);
        }

        public double OrderIndex => 3;

        public FrameworkElement UI => this;
    }
}
