/*
 * Dialog that edits the airflow stability settings held in PositionOptions.Default. The
 * constructor copies the current option values into the controls, OK writes them back, and Escape
 * closes without writing anything.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for AirFlowStabilityParamsForm.xaml
    /// </summary>
    internal partial class AirFlowStabilityParamsForm
    {
        public AirFlowStabilityParamsForm()
        {
            InitializeComponent();
            var options = PositionOptions.Default;

            // Seeds the controls from the shared options, so the dialog opens showing the last
            // saved values.
            _cbConsiderNotUsedRibs.IsChecked = options.DistributeFireViaUnusedRibs;
            _tbMaxError.SetSelectedValue(options.AirFlowStabilityMaxError);
            _tbMaxIterations.SetSelectedValue(options.AirFlowStabilityMaxIterationCount);
            _cbAlgorithmType.SelectedValue = options.AirflowStabilityAlgorithmType;
        }

        /// <summary>
        /// The algorithm type and the unused-ribs flag are written unconditionally. The numeric
        /// limits are written only when the field holds a value that passes validation, so an empty
        /// or invalid entry keeps the previous option. Setting DialogResult to true then closes the
        /// dialog.
        /// </summary>
        private void BtOKClick(object sender, RoutedEventArgs e)
        {
            var options = PositionOptions.Default;

            options.AirflowStabilityAlgorithmType = (AirflowStabilityAlgorithmTypes)_cbAlgorithmType.SelectedValue;
            options.DistributeFireViaUnusedRibs = _cbConsiderNotUsedRibs.IsChecked == true;

            if (_tbMaxError.SelectedValue != null && _tbMaxError.SelectedValueIsValid())
            {
                options.AirFlowStabilityMaxError = (double)_tbMaxError.SelectedValue;
            }

            if (_tbMaxIterations.SelectedValue != null && _tbMaxIterations.SelectedValueIsValid())
            {
                options.AirFlowStabilityMaxIterationCount = (int)_tbMaxIterations.SelectedValue;
            }

            DialogResult = true;
        }

        /// <summary>
        /// PreviewKeyDown tunnels, so the window sees Escape before its child controls. Marking it
        /// handled stops it from reaching them, and DialogResult false closes the dialog with the
        /// options untouched.
        /// </summary>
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
