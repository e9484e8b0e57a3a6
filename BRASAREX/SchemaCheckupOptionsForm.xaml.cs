/*
 * A dialog that shows six of the schema checkup switches as checkboxes and writes the ticked state
 * back on OK. The state is loaded once when the dialog opens. Escape cancels without writing
 * anything.
 */
using System.Windows;
using System.Windows.Input;

namespace BRASAREX
{
    internal partial class SchemaCheckupOptionsForm : Window
    {
        /// <summary>
        /// Uses the shared options instance, so changes made here are visible to every other reader
        /// of the same options.
        /// </summary>
        private readonly SchemaCheckupOptions _options = SchemaCheckupOptions.Default;

        public SchemaCheckupOptionsForm()
        {
            this.InitializeComponent();
            this.Initialize();
        }

        /// <summary>
        /// Each getter reads the current stored value, so a switch that was never stored appears
        /// ticked.
        /// </summary>
        private void Initialize()
        {
            this.SchemaBuildingCheckBox.IsChecked = this._options.SchemeBuilding;
            this.ModelBuildingCheckBox.IsChecked = this._options.ModelBuilding;
            this.ModelingCheckBox.IsChecked = this._options.Modeling;
            this.MineSitesCheckBox.IsChecked = this._options.MineSites;
            this.EmergencyResponsePlanBox.IsChecked = this._options.EmergencyResponsePlan;
            this.AirQuantityCalculationCheckBox.IsChecked = this._options.AirQuantityCalculation;
        }

        /// <summary>
        /// Handled on the preview event so Escape closes the dialog before any focused control can
        /// consume the key. Setting DialogResult closes a window opened with ShowDialog.
        /// </summary>
        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.DialogResult = false;
            }
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // A three-state checkbox can report null. Such a checkbox is skipped, leaving its
            // stored value unchanged instead of being forced to false.
            if (this.SchemaBuildingCheckBox.IsChecked.HasValue)
            {
                this._options.SchemeBuilding = this.SchemaBuildingCheckBox.IsChecked.Value;
            }

            if (this.ModelBuildingCheckBox.IsChecked.HasValue)
            {
                this._options.ModelBuilding = this.ModelBuildingCheckBox.IsChecked.Value;
            }

            if (this.ModelingCheckBox.IsChecked.HasValue)
            {
                this._options.Modeling = this.ModelingCheckBox.IsChecked.Value;
            }

            if (this.MineSitesCheckBox.IsChecked.HasValue)
            {
                this._options.MineSites = this.MineSitesCheckBox.IsChecked.Value;
            }

            if (this.EmergencyResponsePlanBox.IsChecked.HasValue)
            {
                this._options.EmergencyResponsePlan = this.EmergencyResponsePlanBox.IsChecked.Value;
            }

            if (this.AirQuantityCalculationCheckBox.IsChecked.HasValue)
            {
                this._options.AirQuantityCalculation = this.AirQuantityCalculationCheckBox.IsChecked.Value;
            }

            // Returns true to the caller and closes the dialog after all six values have been
            // passed to SetOption.
            this.DialogResult = true;
        }
    }
}
