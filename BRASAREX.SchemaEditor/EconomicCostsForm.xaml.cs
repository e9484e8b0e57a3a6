/*
 * Code-behind for a window that shows economic costs in a grid. The constructor binds a fresh
 * EconomicCostsFormVM and sets the title and column headers from the language service or from
 * fixed English/Russian strings. It then restores the window size from user settings through
 * ErrorHandler. WindowClosing stores the size again before closing. Escape closes the window
 * without storing the size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Interaction logic for EconomicCostsForm.xaml
    /// </summary>
    internal partial class EconomicCostsForm : Window
    {
        public EconomicCostsForm()
        {
            InitializeComponent();
            DataContext = new EconomicCostsFormVM();
            Title = IoC.Language.Text(EconomicCostsFormText.TitleId);
            // Header indexes 1 to 4 must match the column order in the XAML grid. Header 0 is not
            // set here.
            _dgCosts.Columns[1].Header = IoC.LanguageIsEnglish ? "Count" : "Количество";
            _dgCosts.Columns[2].Header = IoC.Language.Text(EconomicCostsFormText.CapitalCostsId);
            _dgCosts.Columns[3].Header = IoC.Language.Text(EconomicCostsFormText.OperatingCostsId);
            _dgCosts.Columns[4].Header = IoC.Language.Text(EconomicCostsFormText.TotalCostsId);

            ErrorHandler.TryReadSettings(() =>
            {
                var defaultSettings = Properties.Settings.Default;
                Width = defaultSettings.EconomicCostsFormWidth;
                Height = defaultSettings.EconomicCostsFormHeight;
            });
        }

        private void WindowClosing(object sender, RoutedEventArgs e)
        {
            // The size is saved before Close is called, so the size as the user left it is what
            // the next constructor reads.
            ErrorHandler.TrySaveSettings(() =>
            {
                var defaultSettings = Properties.Settings.Default;
                defaultSettings.EconomicCostsFormWidth = Width;
                defaultSettings.EconomicCostsFormHeight = Height;
                defaultSettings.Save();
            });

            // Closing through this handler reports a dialog result of true. Escape closes without
            // setting it here.
            DialogResult = true;
            Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            // A positive Delta (wheel moved up) lowers the offset, which scrolls toward the top.
            // Marking the event handled stops inner controls from also consuming the wheel. The
            // cast requires the handler to be attached to a ScrollViewer.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
