/*
 * Backs the bulkhead permeability window by giving it a new view model and persisting its size
 * through user settings. The saved width and height are applied in the constructor, and the
 * current ones are written back and saved when the window is closing.
 */
using BRASAREX.AirflowCalculation.Properties;
using BRASAREX.WelmeRen.Common;
using System.ComponentModel;
using System.Windows;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for BulkheadPermeabilityForm.xaml
    /// </summary>
    internal partial class BulkheadPermeabilityForm : Window
    {
        public BulkheadPermeabilityForm()
        {
            InitializeComponent();
            DataContext = new BulkheadPermeabilityFormVM();

            // These assignments come after InitializeComponent, so the stored size overrides
            // whatever size the XAML set.
            ErrorHandler.TryReadSettings(() => {
                var s = Settings.Default;
                Width = s.BulkheadPermeabilityFormWidth;
                Height = s.BulkheadPermeabilityFormHeight;
            });
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            ErrorHandler.TrySaveSettings(() => {
                var s = Settings.Default;
                s.BulkheadPermeabilityFormWidth = Width;
                s.BulkheadPermeabilityFormHeight = Height;
                s.Save();
            });
        }
    }
}
