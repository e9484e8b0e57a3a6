using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Форма импорта сети из CSV (раскладки по умолчанию, Micromine, Ventsim).
    /// </summary>
    internal partial class ImportFromCsvForm
    {
        public ImportFromCsvForm()
        {
            InitializeComponent();
            DataContext = new ImportFromCsvFormViewModel(this);
        }

        /// <summary>
        /// Выбранный файл записывается в поле пути, указанное в Tag кнопки.
        /// </summary>
        private void SelectFile(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv|*.*|*.*" };
            if (dialog.ShowDialog(this) == true)
            {
                ((TextBox)((Button)sender).Tag).Text = dialog.FileName;
            }
        }

        private void Import(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
    }
}
