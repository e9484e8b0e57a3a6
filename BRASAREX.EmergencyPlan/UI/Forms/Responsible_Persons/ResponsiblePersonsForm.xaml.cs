/*
 * Shows a window with a localized title over a new view model, and on OK asks that view model to
 * save the responsible persons before ending the dialog with a true result.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons
{
    /// <summary>
    /// Окно списка ответственных лиц и исполнителей; OK сохраняет список в сервис.
    /// </summary>
    internal partial class ResponsiblePersonsForm : Window
    {
        public ResponsiblePersonsForm()
        {
            InitializeComponent();
            Title = IoC.Language.Text(ResponsiblePersonsFormText.TitleId);
            DataContext = new ResponsiblePersonsFormVM();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            ((ResponsiblePersonsFormVM)DataContext).SaveResponsiblePersons();
            // This runs only after the save returns, so a save that throws leaves the dialog open
            // without a true result.
            DialogResult = true;
        }
    }
}
