/*
 * Dialog for the node-temperature distribution settings. On construction it fills its controls
 * from NodeTemperatureDistributionOptions.Default. The OK handler reads the controls back and
 * assigns the values onto the options obtained from Default, then closes the dialog with a true
 * DialogResult.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal partial class TDistributionParamsForm : Window
    {
        public TDistributionParamsForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the controls it fills are created there.
            Initialize();
        }

        private void Initialize()
        {
            var options = NodeTemperatureDistributionOptions.Default;
            this._tbNodeTIterationCount.SetSelectedValue(options.NodeTIterationCount);
            this._tbRibDeltaTIterationCount.SetSelectedValue(options.RibDeltaTIterationCount);
            UIControlHelpers.Configure(_tbDefaultHeatFactor, RockHeatTransferFactorQuantity.IdValue, options.HeatTransferFactor);
            this._cbUseVisibleNodeOnly.IsChecked = options.UseVisibleNodesOnly;
            this._cbUseAutoCompression.IsChecked = options.UseAutoCompression;

        }

        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            var options = NodeTemperatureDistributionOptions.Default;
            // An empty or invalid iteration count leaves the existing option value unchanged
            // instead of overwriting it.
            if (this._tbNodeTIterationCount.SelectedValue != null
               && _tbNodeTIterationCount.SelectedValueIsValid())
            {
                options.NodeTIterationCount = (int)this._tbNodeTIterationCount.SelectedValue.Value;
            }
            if (this._tbRibDeltaTIterationCount.SelectedValue != null
                && _tbRibDeltaTIterationCount.SelectedValueIsValid())
            {
                options.RibDeltaTIterationCount = (int)this._tbRibDeltaTIterationCount.SelectedValue.Value;
            }


            // The heat-transfer factor is assigned only inside the callback that ReadValue
            // invokes.
            UIControlHelpers.ReadValue(_tbDefaultHeatFactor, RockHeatTransferFactorQuantity.IdValue, false, factor =>
            {
                options.HeatTransferFactor = factor.Value;
            });
            // IsChecked is nullable, so an unset or indeterminate checkbox counts as false.
            options.UseVisibleNodesOnly = _cbUseVisibleNodeOnly.IsChecked == true;
            options.UseAutoCompression = _cbUseAutoCompression.IsChecked == true;
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }
    }
}
