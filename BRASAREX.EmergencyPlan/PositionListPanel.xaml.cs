/*
 * Hosts a position list as a shell panel for the left container and forwards its user actions to
 * the view models. One shared instance is created lazily through Default. Initialize binds a new
 * PositionListVM as the DataContext, and Activate only reaches it after that. Mouse handlers on
 * list items run the highlight or unhighlight command of the item's PositionVM. A double-click on
 * a visible position opens the panel container, switches it to a fixed panel id, and executes and
 * registers a selection command for that position.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Логика взаимодействия для PositionListPanel.xaml
    /// </summary>
    internal partial class PositionListPanel : UserControl, IShellPanel, IComponentConnector, IStyleConnector
    {
        public static readonly Guid IdValue = new Guid("226d7bc0-2746-4ccd-ad47-809b00873dea");

        private static PositionListPanel _default;

        public static PositionListPanel Default
        {
            get
            {
                // Created on the first read and reused on every later read.
                return _default ?? (_default = new PositionListPanel());
            }
        }

        public PositionListVM ViewModel
        {
            get
            {
                // Yields null while DataContext is not a PositionListVM, for example before
                // Initialize has run.
                return DataContext as PositionListVM;
            }
            set
            {
                DataContext = value;
            }
        }

        public PositionListPanel()
        {
            InitializeComponent();
            // Every new instance starts marked visible.
            PanelIsVisible = true;
        }



        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public string ContainerName
        {
            get
            {
                return "LeftPanel";
            }
        }

        public string ShortHeader
        {
            get
            {
                // Gives the Russian header unless the shared language flag reports English.
                if (!BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish)
                    return "Позиции";
                return "Hazards";
            }
        }

        public double OrderIndex
        {
            get
            {
                return 2.0;
            }
        }

        public FrameworkElement UI
        {
            get
            {
                return this;
            }
        }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly
        {
            get
            {
                return false;
            }
        }

        public void Initialize()
        {
            // Each call replaces the DataContext with a fresh view model, dropping any earlier
            // one.
            ViewModel = new PositionListVM();
        }

        public void Activate()
        {
            // Does nothing until Initialize has set a PositionListVM.
            ViewModel?.Activate();
        }

        public void Deactivate()
        {

        }

        public void setprops()
        {

        }

        private void HighlightPosition(object sender, MouseEventArgs e)
        {
            ListBoxItem listBoxItem = sender as ListBoxItem;
            // Returns quietly when the sender is not a list item.
            if(listBoxItem == null)
            {
                return;
            }
            PositionVM positionVM = listBoxItem.DataContext as PositionVM;
            // Returns quietly when the item is not bound to a PositionVM.
            if (positionVM == null)
            {
                return;
            }
            var position = positionVM.Position;
            positionVM.HighlightPositionCommand.Execute(null);
        }

        public System.Windows.Media.Brush PosBrush
        {
            get;
            private set;
        }

        private void UnhighlightPosition(object sender, MouseEventArgs e)
        {
            // Same guards as HighlightPosition, so only items bound to a PositionVM run a command.
            ListBoxItem item = sender as ListBoxItem;
            if (item == null)
            {
                return;
            }
            PositionVM positionVM = item.DataContext as PositionVM;
            if (positionVM == null)
            {
                return;
            }
            positionVM.UnhighlightPositionCommand.Execute(null);
        }

        private DropDownButton _currentDropDownButton;
        /// <summary>
        /// Keeps the last opened drop-down button so the copy click can close it later.
        /// </summary>
        private void OnOpenedDropDownButton(object sender, RoutedEventArgs e)
        {
            DropDownButton dropDownButton = sender as DropDownButton;
            if (dropDownButton != null)
            {
                this._currentDropDownButton = dropDownButton;
            }
        }

        private void OnClickCreateCopyPosition(object sender, RoutedEventArgs e)
        {
            // Needs OnOpenedDropDownButton to have stored a button first.
            this._currentDropDownButton.IsOpen = false;
        }

        private void ListBoxOnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox listBox = sender as ListBox;
            if (listBox != null)
            {
                // Takes the selected item, not the item under the cursor.
                PositionVM positionVM = listBox.SelectedItem as PositionVM;
                if (positionVM != null)
                {
                    // Positions that are absent or not visible stop here, so the panel switch and
                    // selection happen only for visible ones.
                    if (positionVM.Position == null || (!((IVisualObject)positionVM.Position).IsVisible))
                        return;
                    // The container is shown before the panel switch, and the selection command is
                    // executed and then registered.
                    IoC.Shell.PanelContainerIsVisible = true;
                    IoC.Shell.PanelContainer.SetCurrentPanel(new Guid("001a7ea3-bafe-4008-8a25-d4c0282cfc3a"));
                    ((SceneCommandBase)new SetSelectedObjectCommand((IVisualObject)positionVM.Position)).Execute().Register();
                }
            }
        }
    }
}
