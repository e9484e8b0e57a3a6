/*
 * Dialog for a single setting, the minimum rib angle for fire resistance analysis kept in
 * PositionOptions.Default. The value is loaded on open, saved on OK only when the entry is valid,
 * and left unchanged on Escape.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirRequirements;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for FireResistanceAnalysisParamsForm.xaml
    /// </summary>
    internal partial class FireResistanceAnalysisParamsForm
    {
        public FireResistanceAnalysisParamsForm()
        {
            InitializeComponent();
            _tbMinAngle.SetSelectedValue(PositionOptions.Default.FireResistanceAnalysisMinRibAngle);
        }

        private void BtOKClick(object sender, RoutedEventArgs e)
        {
            if (_tbMinAngle.SelectedValue != null && _tbMinAngle.SelectedValueIsValid())
            {
                PositionOptions.Default.FireResistanceAnalysisMinRibAngle = (double)_tbMinAngle.SelectedValue;
            }

            DialogResult = true;
        }

        /// <summary>
        /// Escape is marked handled and closes the dialog with false, so the save in BtOKClick
        /// never runs.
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
