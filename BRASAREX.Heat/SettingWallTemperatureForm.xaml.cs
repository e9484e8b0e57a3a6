/*
 * Dialog for editing the shared rock temperature options. The constructor fills the three numeric
 * boxes, each configured with its quantity id, and the two check boxes from
 * SetRockTemperaturesTaskOptions.Default; OK writes them back to that same object and closes with
 * a true result.
 */
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal partial class SettingWallTemperatureForm : Window
    {
        public SettingWallTemperatureForm()
        {
            InitializeComponent();

            var options = SetRockTemperaturesTaskOptions.Default;

            UIControlHelpers.Configure(_tbNeutralLayerT, AirTemperatureQuantity.IdValue, options.NeutralLayerTemperature);
            UIControlHelpers.Configure(_tbNeutralLayerElevation, ElevationQuantity.IdValue, options.NeutralLayerElevation);
            UIControlHelpers.Configure(_tbGeothermalHeightStep, ElevationQuantity.IdValue, options.GeothermalHeightStep);

            _cbUseVisibleRibsOnly.IsChecked = options.UseVisibleRibsOnly;
            _cbSetWallT.IsChecked = options.SetWallTemperatures;
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            var options = SetRockTemperaturesTaskOptions.Default;

            // Each value is stored only through its callback; temperature.Value throws if the
            // callback is handed null.
            UIControlHelpers.ReadValue(_tbNeutralLayerT, AirTemperatureQuantity.IdValue, false, delegate (double? temperature)
            {
                options.NeutralLayerTemperature = temperature.Value;
            });

            UIControlHelpers.ReadValue(_tbNeutralLayerElevation, ElevationQuantity.IdValue, false, delegate (double? elevation)
            {
                options.NeutralLayerElevation = elevation.Value;
            });

            // A zero or negative step is stored as entered; the task's setter then ignores it, so
            // a new task keeps a zero step and applies no depth gradient.
            UIControlHelpers.ReadValue(_tbGeothermalHeightStep, ElevationQuantity.IdValue, false, delegate (double? deltaH)
            {
                options.GeothermalHeightStep = deltaH.Value;
            });

            // An indeterminate check box counts as unchecked.
            options.UseVisibleRibsOnly = _cbUseVisibleRibsOnly.IsChecked == true;
            options.SetWallTemperatures = _cbSetWallT.IsChecked == true;

            DialogResult = true;
        }
    }
}
