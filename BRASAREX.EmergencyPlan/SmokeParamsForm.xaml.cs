/*
 * A dialog that edits two smoke-distribution settings on the shared PositionOptions.Default
 * object. The constructor loads them into the controls, OK writes them back and closes with true,
 * and Escape closes with false without writing anything.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for SmokeParamsForm.xaml
    /// </summary>
    partial class SmokeParamsForm : Window
    {
        public SmokeParamsForm()
        {
            this.InitializeComponent();

            var options = PositionOptions.Default;
            _tbMaxDuration.SetSelectedValue(options.SmokeDistributionMaxDuration);
            _cbConsiderNotUsedRibs.IsChecked = options.DistributeSmokeViaUnusedRibs;
        }

        private void BtOKClick(object sender, RoutedEventArgs e)
        {
            var options = PositionOptions.Default;
            // An empty or invalid duration keeps the previous setting. The checkbox is always
            // written back, and an indeterminate state counts as false.
            if (_tbMaxDuration.SelectedValue != null && _tbMaxDuration.SelectedValueIsValid())
                options.SmokeDistributionMaxDuration = (int)_tbMaxDuration.SelectedValue;
            options.DistributeSmokeViaUnusedRibs = _cbConsiderNotUsedRibs.IsChecked == true;
            DialogResult = true;
        }

        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                DialogResult = false;
            }
        }
    }
}
