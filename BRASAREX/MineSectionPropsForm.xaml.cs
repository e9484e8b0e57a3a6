/*
 * A dialog that shows every registered mine-section property section for one mine section and
 * saves them together. PopulateTabs gets all sections from the container. If they all share one
 * tab id, it stacks them as group boxes. Otherwise it filters some tabs according to the current
 * air-amount calculation method and builds a left-docked tab control with one tab per id. A static
 * list remembers the selected tab ids, so the next time the dialog opens it reselects a previously
 * chosen tab. Saving calls Save on every shown section, and closing detaches each section's UI
 * from its group box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Wpf.Controls;
using TabControl = Wpf.Controls.TabControl;
using TabItem = Wpf.Controls.TabItem;

#pragma warning disable 109

namespace BRASAREX
{
    #region MineSectionPropsForm

    internal partial class MineSectionPropsForm
    {
        #region MineSection

        public MineSection MineSection { get; private set; }

        #endregion

        #region MineSectionPropsForm ()

        public MineSectionPropsForm (MineSection mineSection)
        {
            if (mineSection == null)
                throw new ArgumentNullException ("mineSection");

            MineSection = mineSection;
            // The title is set before InitializeComponent. PopulateTabs needs the components, so
            // it runs after it.
            Title = MineSection.DisplayName;

            InitializeComponent();

            PopulateTabs();
        }

        #endregion

        #region PopulatePropertiesSections

        /// <summary>
        /// Group boxes are added in OrderIndex order, but Initialize is called in the order of the
        /// list as passed. Only the element at index 0 gets focus=true, so within each tab its own
        /// first section takes focus.
        /// </summary>
        private StackPanel PopulatePropertiesSections (IList<IMineSectionPropertiesSection> sections)
        {
            var panel = new StackPanel();

            foreach (var groupBox in from section in sections.OrderBy (s => s.OrderIndex) let groupBox = new GroupBox
            {
                Header = section.DisplayName,
                Content = section.UI,
                Margin = new Thickness (5, 5, 5, 0)
            } select groupBox)
            {
                panel.Children.Add (groupBox);
            }

            for (int i = 0; i < sections.Count; i++)
                sections[i].Initialize (MineSection, this, i == 0);

            return panel;
        }

        #endregion

        #region Constants

        public const double WidthWithTabs = 340;
        public const double WidthWithoutTabs = 300;

        public const double HeightWithTabs = 550;

        /// <summary>
        /// Static, so the remembered tab selection is shared by every instance of this form for the
        /// life of the process.
        /// </summary>
        static readonly List<Guid> _selectedTabIds = new List<Guid>();

        #endregion

        #region Fields

        readonly List<IMineSectionPropertiesSection> _sections = new List<IMineSectionPropertiesSection>();

        readonly List<Guid> _availableCalculationMethods = new List<Guid>
        {
            new Guid ("315fc24e-54d2-4e54-b90d-202d4b8b83b1"), // Q = S * v
            new Guid ("172bd6c3-9d4c-4394-89d9-5e41f55f109b"), // ерп простое сопротивление
            new Guid ("9c502b34-f5e3-409c-b035-4d188b5b00e6"), //  ерп уточненное
            new Guid ("f402c934-7fab-41b6-b87f-a62f9423045b"), // ерп фруммин
            new Guid ("3586f7a8-a2d9-4341-8d20-b362e84225b1") //  имитационный с геометрией
        };

        /// <summary>
        /// These tab ids are dropped from the dialog when the current calculation method is in
        /// _availableCalculationMethods.
        /// </summary>
        readonly List<Guid> _disabledTabs = new List<Guid>
        {
            new Guid ("f4c17d30-8c5e-4095-8d41-21eb60a7589c"), // аэродинамика и столбики 
            new Guid ("37515ec8-5008-4ff2-a4e1-446741a623b3") // жесткость, риск и сила ветра
        };

        #endregion

        #region PopulateTabs

        void PopulateTabs()
        {
            _sections.Clear();
            // Sorting by OrderIndex here fixes the order that the later grouping and the Save loop
            // rely on.
            _sections.AddRange (IoC.Default.GetAll<IMineSectionPropertiesSection>().OrderBy (s => s.OrderIndex));

            // With no registered sections, the content area is left empty.
            if (!_sections.Any())
                return;

            var firstSection = _sections.First();

            // Если только один таб, с табами делать ничего не нужно.
            if (_sections.All (s => s.TadId == firstSection.TadId))
                {
                // Height 0 together with SizeToContent.Height makes the window take its height
                // from the content while keeping a fixed width.
                Width = WidthWithoutTabs;
                Height = 0;
                SizeToContent = SizeToContent.Height;

                var sectionsPanel = PopulatePropertiesSections (_sections);

                _ccProps.Content = sectionsPanel;
                }
            else
                {
                // The wider width makes room for the tab strip docked on the left.
                Width = WidthWithTabs;
                Height = 0;
                SizeToContent = SizeToContent.Height;

                // Аэродинамика и столбики
                if (IoC.MethodCalculatingAmountAir.ToString() == "226FF874-C725-4FCB-B331-4DDB07891C36".ToLowerInvariant())
                {
                    // Guid.ToString produces lowercase text, which is why the literal above is
                    // lowercased before comparing. When it matches, every section with this tab id
                    // is removed.
                    _sections.RemoveAll (s => s.TadId.ToString() == "f4c17d30-8c5e-4095-8d41-21eb60a7589c");
                }
                 // Жесткость, риск и сила ветра
                else if (_availableCalculationMethods.Contains (IoC.MethodCalculatingAmountAir))
                {
                    // The list is copied first so that it can be cleared and refilled with only
                    // the sections whose tab id is not in _disabledTabs.
                    var sections = _sections.ToArray();

                    _sections.Clear();
                    _sections.AddRange (sections.Where (item => !_disabledTabs.Contains (item.TadId)).ToList());
                }

                // OrderBy is stable and GroupBy keeps the order of first appearance, so tabs
                // follow each group's lowest TabOrderIndex. For example, sections with
                // TabOrderIndex 1 (tab A), 2 (tab B) and 3 (tab A) give tab A holding sections 1
                // and 3, followed by tab B.
                var tadGroups =
                    _sections.OrderBy (s => s.TabOrderIndex).GroupBy (s => s.TadId).ToList();

                var tabControl = new TabControl
                {
                    TabStripPlacement = Dock.Left,
                    AllowDelete = false,
                    AllowAddNew = false,
                    Background = IoC.RenderCache.SolidColorBrush (Color.FromRgb (0xE8, 0xEB, 0xF0)),
                    DisplayTabComboBox = false,
                    TabItemSelectedBackground = IoC.RenderCache.SolidColorBrush (StandardColors.DesignerBlue),
                    TabItemMouseOverBackground =
                        IoC.RenderCache.SolidColorBrush (Color.FromRgb (0xE8, 0xEB, 0xF0)),
                    TabItemNormalBackground =
                        IoC.RenderCache.SolidColorBrush (Color.FromRgb (0xE8, 0xEB, 0xF0)),
                    SelectNewTabOnCreate = false
                };

                // While true, the SelectionChanged handler ignores the selections that adding tabs
                // and restoring the old choice cause, so only user clicks update _selectedTabIds.
                // It is cleared at the end of tab building.
                bool tabsAreAdded = true;

                tabControl.SelectionChanged += (o, e) =>
                {
                    if (tabsAreAdded)
                        return;

                    // Deselected tab ids are removed and newly selected ones are added, so the
                    // static list tracks the current choice.
                    foreach (var removed in e.RemovedItems.OfType<TabItem>())
                    {
                        var tadId = (Guid)removed.Tag;
                        if (_selectedTabIds.Contains (tadId))
                            _selectedTabIds.Remove (tadId);
                    }

                    foreach (var added in e.AddedItems.OfType<TabItem>())
                    {
                        var tadId = (Guid)added.Tag;
                        if (!_selectedTabIds.Contains (tadId))
                            _selectedTabIds.Add (tadId);
                    }
                };
                _ccProps.Content = tabControl;

                foreach (var tad in tadGroups)
                {
                    // The tab id is stored in Tag and cast back to Guid both in the selection
                    // handler and in the restore loop below.
                    var tabItem = new TabItem { Tag = tad.Key };
                    tabItem.SetResourceReference (HeaderedContentControl.HeaderTemplateProperty, "TabItemHeaderTemplate");
                    if (tad.Any())
                        tabItem.Header = tad.First().TabDisplayName;

                    tabItem.Content = PopulatePropertiesSections (tad.ToList());

                    tabControl.Items.Add (tabItem);
                }

                // The first tab is the default. The loop then switches to the first tab whose id
                // was remembered from an earlier opening.
                tabControl.SelectedIndex = 0;

                foreach (var tabItem in tabControl.Items.OfType<TabItem>())
                {
                    if (_selectedTabIds.Contains ((Guid)tabItem.Tag))
                    {
                        tabControl.SelectedItem = tabItem;
                        break;
                    }
                }

                tabsAreAdded = false;
                }
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Escape closes the dialog with a false DialogResult, and no section's Save is called.
        /// </summary>
        void WindowKeyDown (object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;

            e.Handled = true;
            DialogResult = false;
        }

        /// <summary>
        /// Only sections still in _sections are saved, so sections filtered out by calculation
        /// method are never saved. Setting DialogResult to true closes the dialog.
        /// </summary>
        void SaveClick(object sender, RoutedEventArgs e)
        {
            foreach (var section in _sections)
                section.Save();

            DialogResult = true;
        }

        /// <summary>
        /// A WPF element can have only one logical parent. Clearing the group box content detaches
        /// each section's UI, so that element can later be placed in another panel.
        /// </summary>
        void WindowClosing (object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (var section in _sections)
            {
                var gb = section.UI.Parent as GroupBox;
                if (gb == null)
                    continue;

                gb.Content = null;
            }
        }

        #endregion
    }

    #endregion
}
