/*
 * A modal window whose DataContext is a new SurfacePassportFormVM, which builds the section list
 * when the window is constructed. Escape closes the dialog with a false result, and the
 * CreateReport handler closes it with a true result. The caller reads ViewModel.SelectedSection
 * after the dialog closes.
 */
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика взаимодействия для SurfacePassportForm.xaml
    /// </summary>
    internal partial class SurfacePassportForm : Window
    {
        public SurfacePassportForm()
        {
            InitializeComponent();
            ViewModel = new SurfacePassportFormVM();
        }
        public SurfacePassportFormVM ViewModel
        {
            get
            {
                return DataContext as SurfacePassportFormVM;
            }
            set
            {
                DataContext = value;
            }
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false;
            }
        }

        private void CreateReport(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
