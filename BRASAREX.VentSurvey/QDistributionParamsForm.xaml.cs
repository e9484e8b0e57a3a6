/*
 * Dialog over the shared QDistributionProperties.Default object. The constructor copies the main
 * iteration settings, the correction step's settings and three flags into the controls, and the OK
 * handler writes them back before setting DialogResult to close with acceptance. Each numeric
 * value is written only when its box holds a valid value, so a bad entry keeps the stored setting
 * while the others are still saved. Closing without OK writes nothing.
 */
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for QDistributionParamsForm.xaml: the airflow distribution parameters
    /// (QDistributionProperties), written back on OK.
    /// </summary>
    internal partial class QDistributionParamsForm : Window
    {
        public QDistributionParamsForm()
        {
            InitializeComponent();
            Title = IoC.LanguageIsEnglish ? "Airflow distribution parameters" : "Параметры расчета распределения расходов";

            // The same Default object is read here and updated in the OK handler.
            var properties = QDistributionProperties.Default;
            _tbMaxError.SelectedValue = properties.MaxError;
            _tbIterationCount.SelectedValue = properties.IterationCount;
            _cbUseVisibleRibsOnly.IsChecked = properties.UseVisibleRibsOnly;
            _tbCorrectionMaxError.SelectedValue = properties.QCorrectionMaxError;
            _tbCorrectionIterationCount.SelectedValue = properties.QCorrectionMaxIterationCount;
            _cbSkipPreciseQs.IsChecked = properties.SkipPreciseQs;
            _cbSaveAsMeasuredQs.IsChecked = properties.SaveAsMeasuredQs;
        }

        /// <summary>
        /// Invalid or empty boxes leave the stored parameter unchanged; the properties' own
        /// setters reject values out of their range.
        /// </summary>
        private void BtOkClick(object sender, RoutedEventArgs e)
        {
            var properties = QDistributionProperties.Default;
            if (_tbMaxError.SelectedValue.HasValue && _tbMaxError.SelectedValueIsValid())
                properties.MaxError = _tbMaxError.SelectedValue.Value;
            // The lifted comparison is false for an empty box, so this test both requires a value
            // and keeps out negatives: -1 leaves the stored count as it was.
            if (_tbIterationCount.SelectedValue >= 0 && _tbIterationCount.SelectedValueIsValid())
                properties.IterationCount = (int)_tbIterationCount.SelectedValue.Value;
            // Indeterminate and unchecked both store false.
            properties.UseVisibleRibsOnly = _cbUseVisibleRibsOnly.IsChecked == true;
            if (_tbCorrectionMaxError.SelectedValue.HasValue && _tbCorrectionMaxError.SelectedValueIsValid())
                properties.QCorrectionMaxError = _tbCorrectionMaxError.SelectedValue.Value;
            // Unlike the main count, this count is checked only for presence and validity, not for
            // sign, before it reaches the property.
            if (_tbCorrectionIterationCount.SelectedValue.HasValue && _tbCorrectionIterationCount.SelectedValueIsValid())
                properties.QCorrectionMaxIterationCount = (int)_tbCorrectionIterationCount.SelectedValue.Value;
            properties.SkipPreciseQs = _cbSkipPreciseQs.IsChecked == true;
            properties.SaveAsMeasuredQs = _cbSaveAsMeasuredQs.IsChecked == true;
            // Setting DialogResult closes the modal dialog and returns true to its caller.
            DialogResult = true;
        }
    }
}
