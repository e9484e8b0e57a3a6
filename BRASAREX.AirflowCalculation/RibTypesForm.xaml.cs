/*
 * Window for editing airway types. It creates its view model and restores its saved size on
 * opening. It closes on Escape and saves its size when its closing handler runs.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal partial class RibTypesForm : Window
    {
        public RibTypesForm()
        {
            InitializeComponent();

            DataContext = new RibTypesFormVM();

            ErrorHandler.TryReadSettings(() =>
            {
                Properties.Settings settings = Properties.Settings.Default;

                Width = settings.RibTypeFormWidth;
                Height = settings.RibTypesFormHeight;
            });
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key as handled stops Escape from reaching other handlers once the window
            // is closing.
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        private void WindowClosing(object sender, RoutedEventArgs e)
        {
            ErrorHandler.TrySaveSettings(() =>
            {
                Properties.Settings settings = Properties.Settings.Default;

                settings.RibTypeFormWidth = Width;
                settings.RibTypesFormHeight = Height;
                settings.Save();
            });

            // The size settings are saved first; then the dialog result is set to true and the
            // window is closed.
            DialogResult = true;
            Close();
        }
    }
}
