/*
 * Builds the backstage (file) menu. At construction it adds a button for each registered menu item
 * to the matching submenu. It also enables the change log entry only when change logs exist. The
 * exit entry closes the main window.
 */
using Fluent;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX
{
    public partial class BackstageMenu : BackstageTabControl
    {
        public BackstageMenu()
        {
            this.InitializeComponent();
            this.PopulateDynamicMenus();
            this.ChangeLogIsEnabled();
        }

        /// <summary>
        /// Resolves all IMenuItem bindings from the container and processes them in ascending
        /// OrderIndex, so items appear in that order within each submenu.
        /// </summary>
        private void PopulateDynamicMenus()
        {
            foreach (var menuItem in IoC.Default.GetAll<IMenuItem>().OrderBy(m => m.OrderIndex))
            {
                var currentItem = menuItem;
                var button = new Fluent.Button { Header = currentItem.DisplayName };
                // The command asks the item for CanExecute each time it is queried and runs
                // Execute without using the command argument.
                var menuItemCommand = new RelayCommand(obj => currentItem.CanExecute, obj => currentItem.Execute());
                button.Command = menuItemCommand;
                // Without this relay, the button's enabled state would keep its first value after
                // the item's availability changed.
                currentItem.CanExecuteChanged += (o, e) => menuItemCommand.RefreshCanExecute();

                // ParentMenuName is matched exactly and case-sensitively. Service items get a
                // shared 16x16 service icon, while the other submenus use the item's own icon. An
                // item whose name matches none of the five is not added to any submenu, but it is
                // still initialized.
                if (currentItem.ParentMenuName == "Service")
                {
                    button.Icon = UIHelpers.CreateImage(@"\Resources\Images\service_16.png", UriKind.Relative, 16d, 16d);
                    this._miService.Items.Add(button);
                }

                if (currentItem.ParentMenuName == "OpenSchema")
                {
                    button.Icon = menuItem.Icon;
                    this._miOpenSchema.Items.Add(button);
                }

                if (currentItem.ParentMenuName == "AddSchema")
                {
                    button.Icon = menuItem.Icon;
                    this._miAddSchema.Items.Add(button);
                }

                if (currentItem.ParentMenuName == "SaveSchemaAs")
                {
                    button.Icon = menuItem.Icon;
                    this._miSaveSchemaAs.Items.Add(button);
                }

                if (currentItem.ParentMenuName == "Export")
                {
                    button.Icon = menuItem.Icon;
                    this._miExport.Items.Add(button);
                }

                // Initialize runs only after the button and its command are wired.
                currentItem.Initialize();
            }
        }

        private void ChangeLogIsEnabled()
        {
            // Evaluated once at construction, so change logs added later do not enable the entry.
            this._miChangeLog.IsEnabled = ChangeLogService.Default.ChangeLogs.Any();
        }

        private void CloseAppClick(object sender, RoutedEventArgs e) => MainWindow.Instance.Close();
    }
}
