/*
 * Dialog that edits the critical fire power search settings in PositionOptions.Default. The
 * constructor loads the fire power value and the unused-ribs flag, OK stores them, and Escape
 * closes without storing.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.Heat;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for FindCriticalFirePowerParamsForm.xaml
    /// </summary>
    internal partial class FindCriticalFirePowerParamsForm
    {
        public FindCriticalFirePowerParamsForm()
        {
            InitializeComponent();
            var options = PositionOptions.Default;
            // The input is configured with the fire heat emission power quantity id and seeded
            // with the stored release value.
            _firePower.Configure(FireHeatEmissionPowerQuantity.IdValue, options.FindCriticalFirePowerRelease);
            _cbConsiderNotUsedRibs.IsChecked = options.CritialFirePowerDistributeFireViaUnusedRibs;
        }
        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            var options = PositionOptions.Default;

            // An empty or invalid power entry keeps the stored value, while the checkbox state is
            // always written; a null IsChecked counts as false.
            if (_firePower.SelectedValue != null && _firePower.SelectedValueIsValid())
            {
                options.FindCriticalFirePowerRelease = (double)_firePower.SelectedValue;
            }

            options.CritialFirePowerDistributeFireViaUnusedRibs = _cbConsiderNotUsedRibs.IsChecked == true;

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
