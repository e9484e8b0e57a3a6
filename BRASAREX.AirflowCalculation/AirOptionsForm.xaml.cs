/*
 * Second ventilation settings page, covering air density and its reference temperature,
 * electricity price and currency, direction-arrow size, seconds in dates, and whether airflow type
 * is taken into account. InitializeForm copies values from the shared AirOptions.Default into the
 * controls, and Save writes them back. The airflow-type setting is the only one with side effects:
 * a change to it reruns SetAirflowTypesTask and refreshes the scene. The two checkbox handlers
 * keep the ratio box editable only while the switch is on.
 */
using System;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for AirOptionsForm.xaml
    /// </summary>
    internal partial class AirOptionsForm: UserControl, IOptionsForm
    {
        public static readonly Guid IdValue = new Guid( "6014b90c-6ccb-466a-98ee-1e7f3eafc115" );
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Ventilation 2" : "Вентиляция 2";

        public double OrderIndex => 3.51;

        public System.Windows.FrameworkElement UI => this;

        public AirOptionsForm()
        {
            InitializeComponent();
        }

        public void InitializeForm()
        {
            var options = AirOptions.Default;

            UIControlHelpers.Configure(_tbAirDensity, AirDensityQuantity.IdValue, options.AirDensity);
            UIControlHelpers.Configure(_tbAirDensityTemperature, AirTemperatureQuantity.IdValue, options.AirDensityTemperature);

            _tbKilowattHourPrice.SelectedValue = options.KilowattHourPrice;
            _tbKilowattHourPrice.Unit = options.CurrencyName;
            _tbCurrency.Text = options.CurrencyName;

            // The arrow size is stored as a fraction and shown as a percentage, so 0.25 displays
            // as 25; Save divides by 100 again.
            _tbArrowSize.SelectedValue = options.AirDirectionArrowSize * 100.0;
            _cbDisplaySeconds.IsChecked = options.DisplaySecondsInDates;

            _cbAirFlowTypeRatioEnable.IsChecked = options.AirFlowTypeConsideration;
            _tbAirFlowTypeRatio.SelectedValue = options.AirFlowTypeConsiderationValue;
        }

        public void Save()
        {
            var options = AirOptions.Default;
            UIControlHelpers.ReadValue(_tbAirDensity, AirDensityQuantity.IdValue, false, density => options.AirDensity = density.Value);
            UIControlHelpers.ReadValue(_tbAirDensityTemperature, AirTemperatureQuantity.IdValue, false, temperature => options.AirDensityTemperature = temperature.Value);
            if (_tbKilowattHourPrice.SelectedValue.HasValue && _tbKilowattHourPrice.SelectedValueIsValid())
            {
                options.KilowattHourPrice = _tbKilowattHourPrice.SelectedValue.Value;
            }
            // The currency name is saved on every call, with surrounding spaces trimmed and no
            // other check.
            options.CurrencyName = _tbCurrency.Text.Trim();

            if (_tbArrowSize.SelectedValue.HasValue && _tbArrowSize.SelectedValueIsValid())
            {
                options.AirDirectionArrowSize = _tbArrowSize.SelectedValue.Value / 100.0;
            }
            // An indeterminate checkbox leaves the stored setting unchanged.
            if (_cbDisplaySeconds.IsChecked.HasValue)
            {
                options.DisplaySecondsInDates = _cbDisplaySeconds.IsChecked is true;
            }

            var airflowTypeRatioValueChanged = false;
            if (_tbAirFlowTypeRatio.SelectedValue.HasValue)
            {
                // Differences of 0.001 or less do not count as a change, so 1.0 to 1.0005 does not
                // trigger a rerun.
                airflowTypeRatioValueChanged = Math.Abs( options.AirFlowTypeConsiderationValue - _tbAirFlowTypeRatio.SelectedValue.Value ) > 0.001;
                // The ratio is stored even while the switch is off.
                options.AirFlowTypeConsiderationValue = _tbAirFlowTypeRatio.SelectedValue.Value;
            }

            // Reruns only when the switch flips or stays on with a new ratio: enabled with 1.2
            // changed to 1.5 reruns, while a ratio change with the switch off does not.
            if( options.AirFlowTypeConsideration != ( _cbAirFlowTypeRatioEnable.IsChecked == true ) ||
                ( _cbAirFlowTypeRatioEnable.IsChecked == true && airflowTypeRatioValueChanged ) )
            {
                options.AirFlowTypeConsideration = _cbAirFlowTypeRatioEnable.IsChecked == true;
                SetAirflowTypesTask.Default.Run();
                IoC.Scene.Refresh();
            }
        }

        private void AirFlowTypeRatioEnableOnChecked( object sender, System.Windows.RoutedEventArgs e )
        {
            // The nullable negation yields null when the sender is not a CheckBox or its state is
            // indeterminate, and ?? then makes the box read-only.
            _tbAirFlowTypeRatio.IsReadOnly = !( sender is CheckBox checkbox ? checkbox.IsChecked : null ) ?? true;
        }

        private void AirFlowTypeRatioEnableOnUnchecked( object sender, System.Windows.RoutedEventArgs e )
        {
            // Same expression as the Checked handler, so either event sets read-only from the
            // checkbox's current state.
            _tbAirFlowTypeRatio.IsReadOnly = !( sender is CheckBox checkbox ? checkbox.IsChecked : null ) ?? true;
        }
    }
}
