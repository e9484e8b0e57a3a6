/*
 * Dialog over the shared PressureDistributionProperties.Default object. The constructor copies its
 * iteration count, minimal nonzero airflow, maximal airway resistance and two flags into the
 * controls. The OK handler writes them back and sets DialogResult so the dialog closes reporting
 * acceptance. Closing without OK leaves the properties untouched, since nothing is written before
 * the OK handler.
 */
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for PressureDistributionParamsForm.xaml: the pressure distribution
    /// parameters (PressureDistributionProperties), written back on OK.
    /// </summary>
    internal partial class PressureDistributionParamsForm : Window
    {
        public PressureDistributionParamsForm()
        {
            InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Pressure distribution parameters" : "Параметры расчета распределения давления";

            // The same Default object is read here and written in the OK handler, so the dialog
            // edits the stored settings directly.
            var properties = PressureDistributionProperties.Default;
            _tbIterationCount.SelectedValue = properties.IterationCount;
            UIControlHelpers.Configure(_tbMinNonZeroQ, AirQQuantity.IdValue, properties.MinNonZeroQ);
            _tbMaxRibResistance.SelectedValue = properties.MaxRibResistance;
            _cbUseRibResistances.IsChecked = properties.UseRibResistances;
            _cbUseVisibleRibsOnly.IsChecked = properties.UseVisibleRibsOnly;
        }

        /// <summary>
        /// Invalid or empty boxes leave the stored parameter unchanged.
        /// </summary>
        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            var properties = PressureDistributionProperties.Default;
            // The count is cast from the box's floating value, which drops any fraction: 3.7
            // becomes 3.
            if (_tbIterationCount.SelectedValue.HasValue && _tbIterationCount.SelectedValueIsValid())
                properties.IterationCount = (int)_tbIterationCount.SelectedValue.Value;
            // The minimal airflow is read in airflow units and assigned only inside the callback
            // that ReadValue invokes with the parsed value.
            UIControlHelpers.ReadValue(_tbMinNonZeroQ, AirQQuantity.IdValue, false, value => properties.MinNonZeroQ = value.Value);
            if (_tbMaxRibResistance.SelectedValue.HasValue && _tbMaxRibResistance.SelectedValueIsValid())
                properties.MaxRibResistance = _tbMaxRibResistance.SelectedValue.Value;
            // An unchecked or indeterminate box both store false.
            properties.UseRibResistances = _cbUseRibResistances.IsChecked == true;
            properties.UseVisibleRibsOnly = _cbUseVisibleRibsOnly.IsChecked == true;
            // Setting DialogResult closes the modal dialog and returns true to its caller.
            DialogResult = true;
        }
    }
}
