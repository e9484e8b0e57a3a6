/*
 * Code-behind for the left-panel shell view that lists verification results. Initialize sets a
 * VerificationPanelVM as the DataContext, Activate refreshes it, and Deactivate does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    partial class VerificationPanel : UserControl, IShellPanel
    {
        public static readonly Guid IdValue = new Guid("30fa5d99-0e4c-49f4-9916-22e4af50ff07");
        
        public VerificationPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
        }

        public Guid Id => IdValue;
        public string ContainerName => "LeftPanel";
        public string ShortHeader => IoC.LanguageIsEnglish ? "RuleError" : "Ошибки";
        public double OrderIndex => 11;
        public FrameworkElement UI => this;
        public bool PanelIsVisible { get; set; }
        public bool IsForEditModeOnly => false;

        public void Initialize()
        {
            DataContext = new VerificationPanelVM();
        }

        /// <summary>
        /// Has no effect until Initialize has set the view model.
        /// </summary>
        public void Activate()
        {
            if (DataContext is VerificationPanelVM vm)
            {
                vm.Refresh();
            }
        }

        public void Deactivate()
        {
        }

        /// <summary>
        /// Only ListViewItem senders are handled, and their DataContext must be a
        /// VerificationResultVM or the cast throws. The event is marked handled after ShowCommand
        /// runs, so the double click is not processed any further.
        /// </summary>
        private void ListItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is ListViewItem listViewItem))
            {
                return;
            }

            var itemVM = (VerificationResultVM)listViewItem.DataContext;

            itemVM.ShowCommand.Execute(null);
            e.Handled = true;
        }
    }
}
