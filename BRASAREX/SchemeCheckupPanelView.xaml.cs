/*
 * Code-behind for the left-panel shell view that runs the scheme checkup. Initialize creates the
 * view model, Activate starts a non-full search, and Deactivate cleans the view model up; the last
 * two do nothing until Initialize has run. A click on a rule item toggles one scene display mode,
 * which is tracked in _displayMode. A double click either runs the rule's fix or shows a
 * verification item on the schema.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PrintEngine;

namespace BRASAREX
{
    public partial class SchemeCheckupPanelView : UserControl, IShellPanel
    {

        public static readonly Guid IdValue = new Guid("76cd19ec-529f-4dfc-9fd2-205769c00ab0");
        public bool PanelIsVisible { get; set; }
        public Guid Id => IdValue;

        public string ContainerName => "LeftPanel";
        public string ShortHeader => IoC.LanguageIsEnglish ? "Verification" : "Проверка";
        public double OrderIndex => 11.5;

        public FrameworkElement UI => this;
        public bool IsForEditModeOnly => false;



        public SchemeCheckupPanelView()
        {
            InitializeComponent();
            PanelIsVisible = true;
        }

        public void Initialize()
        {
            DataContext = new SchemeCheckupPanelViewModel();
        }

        /// <summary>
        /// Calls Search(false), which cleans up the previous run before starting a new one, so
        /// repeated activation does not stack searches.
        /// </summary>
        public void Activate()
        {
            if (DataContext is SchemeCheckupPanelViewModel vm)
            {
                vm.Search(false);
            }
        }

       

        public void Deactivate()
        {
            (DataContext as SchemeCheckupPanelViewModel)?.CleanUp();
        }

        private void ListItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Rule items are Borders whose DataContext must be a CheckupRuleViewModel, or the cast
        /// throws. In WPF a double click first delivers ClickCount 1, so the first click of a
        /// double click still toggles the highlight mode before the fix runs.
        /// </summary>
        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            var itemVM = (CheckupRuleViewModel) ((Border) sender).DataContext;

            if (e.ClickCount == 2)
            {
                itemVM.CheckupRule.FixCommand.Execute(null);
            }
            else if(e.ClickCount == 1)
            {
                var mode = itemVM.CheckupRule.HighlightMode;

                // Clicking a rule that has no highlight mode switches off whatever mode this panel
                // turned on.
                if (mode == Guid.Empty && _displayMode != Guid.Empty)
                {
                    IoC.Scene.DisableDisplayMode(_displayMode);
                    _displayMode = Guid.Empty;
                    return;
                }

                if (mode == Guid.Empty)
                {
                    return;
                }

                // Example: a single click on rule A with mode M enables M and stores it. A second
                // single click on A reaches this branch, disables M and resets the field to
                // Guid.Empty.
                if (mode == _displayMode)
                {
                    IoC.Scene.DisableDisplayMode(mode);
                    _displayMode = Guid.Empty;
                    return;
                }
                IoC.Scene.EnableDisplayMode(mode);
                _displayMode = mode;
            }
            
            
        }

        /// <summary>
        /// The display mode this panel last enabled on the scene, or Guid.Empty when there is none.
        /// </summary>
        private Guid _displayMode = Guid.Empty;

        private void UIElement2_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                var itemVM = (CheckupVerificationItemViewModel) ((Border) sender).DataContext;

                itemVM.VerificationItem.ShowOnSchema();
            }
        }

        /// <summary>
        /// Moves focus to the tree item under the right-click so that context actions apply to that
        /// item. The event is marked handled only when such an item is found.
        /// </summary>
        private void TreeView_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                treeViewItem.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Walks up the visual parents from the clicked element until it reaches a TreeViewItem. It
        /// returns null if it passes the root without finding one.
        /// </summary>
        static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
                source = System.Windows.Media.VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }
    }
}
