/*
 * Code-behind for the panel host control. It creates its view model as the DataContext and tells
 * it which panel the user picks.
 */
using System.Windows.Controls;

namespace BRASAREX
{
    /// <summary>
    /// Логика взаимодействия для PanelContainer.xaml
    /// </summary>
    internal partial class PanelContainer : UserControl
    {
        #region Constructors

        public PanelContainer()
        {
            InitializeComponent();
            ViewModel = new PanelContainerVM();
        }

        #endregion // Constructors
        #region Properties
        public PanelContainerVM ViewModel
        {
            // Returns null if DataContext has been replaced with an object of another type.
            get { return DataContext as PanelContainerVM; }
            set { DataContext = value; }
        }

        #endregion  // Properties

        private void PanelSelected(object sender, SelectionChangedEventArgs e)
        {
            // Acts only when exactly one IShellPanel is added, so a deselection that adds no item
            // leaves the current panel unchanged.
            if (e.AddedItems.Count == 1 && e.AddedItems[0] is BRASAREX.WelmeRen.Common.IShellPanel panel)
                ViewModel.SetCurrentPanel(panel.Id);
        }
    }
}
