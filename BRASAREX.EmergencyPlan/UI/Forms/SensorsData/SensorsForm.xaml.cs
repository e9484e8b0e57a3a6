/*
 * Code-behind for the sensors window. It creates a SensorsFormVM as the DataContext and restores
 * the window size from application settings through ErrorHandler. The same size is saved back when
 * the window closes. Escape closes the window.
 */
namespace BRASAREX.EmergencyPlan.UI.Forms.SensorsData
{
    using System.Windows;
    using System.Windows.Input;

    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;
    using Settings = BRASAREX.EmergencyPlan.Properties.Settings;

    internal partial class SensorsForm
    {
        #region Public Constructors
        public SensorsForm()
        {
            InitializeComponent();
            DataContext = new SensorsFormVM();

            ErrorHandler.TryReadSettings(() =>
                                             {
                                                 var settings = Settings.Default;
                                                 Width = settings.SensorsTemplateFormWidth;
                                                 Height = settings.SensorsTemplateFormHeight;
                                             });
        }
        #endregion

        #region Private methods
        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                // Marking the key as handled keeps Escape from reaching other handlers.
                e.Handled = true;
            }
        }

        private void WindowClosing(object sender, RoutedEventArgs e)
        {
            // The width and height are written to settings and saved before the window closes.
            ErrorHandler.TrySaveSettings(() =>
                                             {
                                                 var settings = Settings.Default;
                                                 settings.SensorsTemplateFormWidth = Width;
                                                 settings.SensorsTemplateFormHeight = Height;
                                                 settings.Save();
                                             });
            // Sets DialogResult to true after the save attempt.
            DialogResult = true;
            Close();
        }
        #endregion
    }
}
