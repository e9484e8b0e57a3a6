/*
 * Code-behind for the rock mass editing window. It sets a new view model as its DataContext, reads
 * its size from application settings when created and writes it back on closing. Both settings
 * steps run as lambdas passed to ErrorHandler. Escape and the close handler both end the dialog
 * with a false result.
 */
using BRASAREX.Heat;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Settings=BRASAREX.Heat.Properties.Settings;
using BRASAREX.WelmeRen.Common;
#nullable enable
namespace BRASAREX.Heat
{
    /// <summary>
    /// Окно редактирования породного массива.
    /// </summary>
    internal partial class RockHeatEditor
    {
        /// <summary>
        /// Создаёт окно.
        /// </summary>
        public RockHeatEditor()
        {
            InitializeComponent();
            ViewModel = new RockHeatEditorVM();
            ErrorHandler.TryReadSettings(() => 
            {
                var settings = Settings.Default;
                Width = settings.RockHeatEditorFormWidth;
                Height = settings.RockHeatEditorFormHeight;
            });
        }

        /// <summary>
        /// Модель представления.
        /// </summary>
        public RockHeatEditorVM? ViewModel
        {
            // The as cast returns null if DataContext holds any other type.
            get => DataContext as RockHeatEditorVM;
            private set => DataContext = value;
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from being processed further.
                e.Handled = true;
                // In a window opened with ShowDialog, this closes it and makes ShowDialog return
                // false.
                DialogResult = false;
            }
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            ErrorHandler.TrySaveSettings(() => 
            {
                var settings = Settings.Default;
                // These values are the ones the constructor reads back the next time the window
                // opens.
                settings.RockHeatEditorFormWidth = Width;
                settings.RockHeatEditorFormHeight = Height;
                settings.Save();
            });
        }

        private void Close(object sender, RoutedEventArgs e)
        {
            // Other open forms are closed before this dialog ends.
            RockHeatDistributionVM.CloseAllOpenedForms();
            DialogResult = false;
        }
    }
}
