/*
 * Window for editing cross-section types. It creates its own view model and restores its last
 * saved size on opening, then saves the size again when closing.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal partial class CrossSectionTypesForm : Window
    {
        public CrossSectionTypesForm()
        {
            InitializeComponent();

            // The view model loads the current types when it is constructed, so the grid is filled
            // before the window shows.
            DataContext = new CrossSectionTypesFormVM();

            ErrorHandler.TryReadSettings(() =>
            {
                Properties.Settings settings = Properties.Settings.Default;

                Width = settings.CrossSectionTypesFormWidth;
                Height = settings.CrossSectionTypesFormHeight;
            });
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ErrorHandler.TrySaveSettings(() =>
            {
                Properties.Settings settings = Properties.Settings.Default;

                settings.CrossSectionTypesFormWidth = Width;
                settings.CrossSectionTypesFormHeight = Height;
                settings.Save();
            });
        }
    }
}
