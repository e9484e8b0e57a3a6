/*
 * Left-panel shell panel that shows the property sections applying to the scene's last selected
 * object, grouped into tabs, with one Apply button that saves them all. After Initialize, Populate
 * runs on every selection change and whenever the panel is activated. It rebuilds the tabs from
 * scratch and records the sections it shows, and ApplyClick saves those sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Панель "Свойства": разделы свойств, применимые к последнему выделенному объекту, по вкладкам.
    /// </summary>
    internal partial class PropertiesPanel : IShellPanel
    {
        public static readonly Guid IdValue = new Guid("001a7ea3-bafe-4008-8a25-d4c0282cfc3a");

        /// <summary>
        /// Sections currently on display; Populate hides and forgets them before each rebuild, and
        /// ApplyClick saves only these.
        /// </summary>
        private readonly List<IVisualObjectPropertiesSection> _shownSections = new List<IVisualObjectPropertiesSection>();

        public PropertiesPanel()
        {
            InitializeComponent();
        }

        #region Implementation of IShellPanel

        public Guid Id => IdValue;

        public string ContainerName => "LeftPanel";

        public string ShortHeader => IoC.LanguageIsEnglish ? "Properties" : "Свойства";

        public double OrderIndex => 1;

        public FrameworkElement UI => this;

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly => true;

        public void Initialize()
        {
            // Each call adds another handler, so the panel expects Initialize to be called once.
            IoC.Scene.SelectionChanged += (o, e) => Populate();
        }

        public void Activate()
        {
            Populate();
        }

        public void Deactivate()
        {
        }

        #endregion

        /// <summary>
        /// Разделы строятся заново для последнего выделенного объекта; вкладки и разделы в их порядке.
        /// </summary>
        private void Populate()
        {
            // Earlier sections are marked hidden before the rebuild; with nothing selected, the
            // panel is left empty.
            foreach (var section in _shownSections)
                section.PanelIsVisible = false;
            _shownSections.Clear();
            _tcSections.Items.Clear();

            var selected = IoC.Scene.LastSelected;
            if (selected == null)
                return;

            var sections = IoC.PropertySections().Where(s => s.IsApplicable(selected)).ToList();
            // Tabs group sections by TabId and are ordered by the TabOrderIndex of each group's
            // first section; sections inside a tab follow OrderIndex.
            foreach (var tab in sections.GroupBy(s => s.TabId).OrderBy(g => g.First().TabOrderIndex))
            {
                var stackPanel = new StackPanel();
                foreach (var section in tab.OrderBy(s => s.OrderIndex))
                {
                    // Each section is bound to the selected object before its UI is placed.
                    section.Initialize(selected);
                    section.PanelIsVisible = true;
                    // Раздел может быть уже показан в прежней вкладке.
                    (section.UI.Parent as Panel)?.Children.Remove(section.UI);
                    (section.UI.Parent as ContentControl)?.ClearValue(ContentControl.ContentProperty);
                    // A WPF element can have only one parent, so the section UI is wrapped in a
                    // GroupBox titled with the section name only after being detached just above.
                    stackPanel.Children.Add(new GroupBox { Header = section.DisplayName, Content = section.UI });
                    _shownSections.Add(section);
                }
                _tcSections.Items.Add(new TabItem
                {
                    Header = tab.First().TabDisplayName,
                    Content = new ScrollViewer { Content = stackPanel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto }
                });
            }
            // The first tab is selected after each rebuild.
            _tcSections.SelectedIndex = 0;
        }

        private void ApplyClick(object sender, RoutedEventArgs e)
        {
            // A section whose Save returns null has nothing to apply. The other sections' actions
            // are executed and registered one by one, then the scene is refreshed once.
            foreach (var section in _shownSections)
                section.Save()?.Execute().Register();
            IoC.Scene.Refresh();
        }
    }
}
