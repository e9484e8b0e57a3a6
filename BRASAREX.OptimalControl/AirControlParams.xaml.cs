/*
 * Edits the optimal-control settings stored in AirControlProperties.Default from a dialog. The
 * constructor copies the bulkhead iteration limit, the maximum bulkhead resistance and the
 * minimum-flow source into the controls. SaveProperties writes back only the values the controls
 * hold validly and then sets DialogResult to true.
 */
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Fluent;

// ReSharper disable CSharpWarnings::CS1591

namespace BRASAREX.OptimalControl
{
    internal partial class AirControlParams
    {
        public AirControlParams()
        {
            InitializeComponent();
            // Edits go straight to this shared Default instance rather than to a copy.
            var options = AirControlProperties.Default;

            _tbBulkheadMaxIterations.SelectedValue = options.BulkheadMaxIterationCount;
            _tbBulkheadMaxR.Configure(AirResistanceQuantity.IdValue, options.BulkheadMaxResistance);

            // If MinQSource holds any other value, neither radio button is checked.
            switch (options.MinQSource)
            {
                case MinQSources.Bulkheads:
                    _rbBulkheads.IsChecked = true;
                    break;
                case MinQSources.MineSections:
                    _rbMineSections.IsChecked = true;
                    break;
            }
        }

        private void SaveProperties(object sender, RoutedEventArgs e)
        {
            var options = AirControlProperties.Default;

            // An empty or invalid entry leaves the stored iteration count unchanged; a valid one
            // is cast to int.
            if (_tbBulkheadMaxIterations.SelectedValue != null && _tbBulkheadMaxIterations.SelectedValueIsValid())
                options.BulkheadMaxIterationCount = (int) _tbBulkheadMaxIterations.SelectedValue.Value;

            // The resistance is assigned only inside the callback handed to ReadValue.
            _tbBulkheadMaxR.ReadValue(AirResistanceQuantity.IdValue, false, resistance => options.BulkheadMaxResistance = resistance.Value);

            // With neither button checked, the stored source is left as it was.
            if (_rbBulkheads.IsChecked == true)
                options.MinQSource = MinQSources.Bulkheads;
            else if (_rbMineSections.IsChecked == true)
                options.MinQSource = MinQSources.MineSections;

            DialogResult = true;
        }
    }
}
