/*
 * Dialog for choosing the source section of a new air connection; its view model is the
 * DataContext, and the Add button is enabled only while a section is selected. Clicking Add sets
 * DialogResult to true, which closes the modal dialog and makes ShowDialog return true.
 */
using System;
using System.Windows;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика взаимодействия для NewAirConnectionForm.xaml
    /// </summary>
    internal partial class NewAirConnectionForm : Window
    {
        public NewAirConnectionForm(BRASAREX.WelmeRen.Common.MineSection targetSection)
        {
            if (targetSection == null)
                throw new ArgumentNullException("targetSection");
            InitializeComponent();

            ViewModel = new NewAirConnectionFormVM(targetSection);
            // Runs whenever a node becomes selected and updates the Add button state.
            ViewModel.SelectedSectionChanged += (o, e) => _btAdd.IsEnabled = ViewModel.SelectedSection != null;
        }

        /// <summary>
        /// Reads back the DataContext, so it is null if something else replaces the DataContext.
        /// </summary>
        internal NewAirConnectionFormVM ViewModel
        {
            get { return DataContext as NewAirConnectionFormVM; }
            set { DataContext = value; }
        }

        private void BtAddClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
