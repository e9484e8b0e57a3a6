/*
 * Lets the user edit the shared AirflowCalculationProperties.Default settings. The constructor
 * builds the controls and copies the stored values into them. SaveProperties, an event handler,
 * writes the controls back into that same instance and then closes the window. While the form is
 * open, selecting the "Mkr" method shows the factor step box, and each factor step entry is
 * clamped to the two bounds fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal partial class AirCalculationParamsForm : Window
    {
        /// <summary>
        /// Bounds for the factor step, applied by TbFactorStepOnSelectedValueChanged;
        /// PopulateProperties repeats the same 1.01 and 1.5 as literals.
        /// </summary>
        private readonly double _tbFactorStepMinValue = 1.01;
        private readonly double _tbFactorStepMaxValue = 1.5;
        public AirCalculationParamsForm()
        {
            InitializeComponent();
            PopulateProperties();
        }
        
        private void PopulateProperties()
        {
            var calculationProperties = AirflowCalculationProperties.Default;
            
            _tbMaxError.SetSelectedValue(calculationProperties.MaxError);
            _tbMaxIterations.SetSelectedValue(calculationProperties.MaxIterationCount);
            _cbUseSeals.IsChecked = calculationProperties.UseSeals;
            _cbUseUsualBulkheads.IsChecked = calculationProperties.UseVentWindowBulkheads;
            _cbUseHeaters.IsChecked = calculationProperties.UseHeaters;
            _cbCalculationBySelectMilestone.IsChecked = calculationProperties.CalculateByMilestoneSelection;
            _cbCheckingRecirculation.IsChecked = calculationProperties.CheckingRecirculation;
            _cbCalculateGasEmission.IsChecked = calculationProperties.CalculateGasEmission;
            _cbIncludeVisibleRibsOnly.IsChecked = calculationProperties.UseVisibleRibsOnly;
            _cbCalculateLocalResistances.IsChecked = calculationProperties.CalculateLocalResistances;
            _cbCalculateAirWeights.IsChecked = calculationProperties.CalculateAirWeights;
            // A stored step outside [1.01, 1.5] is shown as 1.1. For example, a stored 2.0 loads
            // as 1.1, and saving then writes 1.1 back.
            _tbFactorStep.SetSelectedValue(calculationProperties.ContourFlowMethodFactorStep <= 1.5 && 
                                           calculationProperties.ContourFlowMethodFactorStep >= 1.01 ?
                calculationProperties.ContourFlowMethodFactorStep : 1.1);

            // Selects the item whose Tag string equals the stored method. Setting IsSelected
            // raises the selection handler, which sets the factor step visibility. If no tag
            // matches, nothing is selected and SaveProperties keeps the stored method.
            foreach (ComboBoxItem calcMethod in _cbCalculationMethod.Items)
                if ((string) calcMethod.Tag == AirflowCalculationProperties.Default.CalculationMethod)
                    calcMethod.IsSelected = true;
        }

        public void SaveProperties( object sender, EventArgs e)
        {
            var properties = AirflowCalculationProperties.Default;

            // A missing value, or one the box's own validity check rejects, is skipped, so the
            // previously stored setting stays.
            if (_tbMaxError.SelectedValue.HasValue && _tbMaxError.SelectedValueIsValid()) 
                properties.MaxError = _tbMaxError.SelectedValue.Value;
            
            // Same skip rule; the cast to int truncates toward zero, so 12.7 is stored as 12.
            if (_tbMaxIterations.SelectedValue.HasValue &&  _tbMaxIterations.SelectedValueIsValid()) 
                properties.MaxIterationCount = (int)_tbMaxIterations.SelectedValue.Value;
            
            // IsChecked is nullable; comparing it with true stores an indeterminate (null) box as
            // false.
            properties.UseSeals = _cbUseSeals.IsChecked == true;
            properties.UseVentWindowBulkheads = _cbUseUsualBulkheads.IsChecked == true;
            properties.UseHeaters = _cbUseHeaters.IsChecked == true;
            properties.CalculateByMilestoneSelection = _cbCalculationBySelectMilestone.IsChecked == true;
            properties.CheckingRecirculation = _cbCheckingRecirculation.IsChecked == true;
            properties.CalculateGasEmission = _cbCalculateGasEmission.IsChecked == true;
            properties.UseVisibleRibsOnly = _cbIncludeVisibleRibsOnly.IsChecked == true;
            
            // Only presence is checked here; the range is kept by
            // TbFactorStepOnSelectedValueChanged clamping every entry.
            if (_tbFactorStep.SelectedValue.HasValue)
                properties.ContourFlowMethodFactorStep = _tbFactorStep.SelectedValue.Value;
            
            if (_cbCalculationMethod.SelectedItem != null)
            {
                properties.CalculationMethod = (string)((ComboBoxItem) _cbCalculationMethod.SelectedItem).Tag;
            }

            properties.CalculateLocalResistances = _cbCalculateLocalResistances.IsChecked == true;
            properties.CalculateAirWeights = _cbCalculateAirWeights.IsChecked == true;
            Close();
        }

        private void CbCalculationMethodOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can fire while InitializeComponent is still building the window, before
            // the factor step controls exist, so it returns until both have been created.
            if (_tbFactorStepText is null || _tbFactorStep is null)
                return;
                
            if (sender is ComboBox cb)
            {
                var currentValue = (cb.SelectedValue as ComboBoxItem)?.Tag;
                if (currentValue != null && currentValue.Equals("Mkr"))
                {
                    _tbFactorStepText.Visibility = Visibility.Visible;
                    _tbFactorStep.Visibility = Visibility.Visible;
                }
                else
                {
                    _tbFactorStepText.Visibility = Visibility.Collapsed;
                    _tbFactorStep.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void TbFactorStepOnSelectedValueChanged(object sender, EventArgs e)
        {
            if (_tbFactorStep is null)
                return;
            
            if (sender is SmartNumericTextBox tb)
            {
                if (tb.SelectedValue.HasValue)
                {
                    // The 0.0001 tolerance leaves values that miss a bound only by floating point
                    // noise alone. For example, 1.6 exceeds 1.5 by 0.1 and becomes 1.5, while
                    // 1.00995 is below 1.01 by only 0.00005 and is kept.
                    if ((tb.SelectedValue.Value - _tbFactorStepMinValue) < -0.0001)
                        tb.SelectedValue = _tbFactorStepMinValue;
                    else if ((tb.SelectedValue.Value - _tbFactorStepMaxValue) > 0.0001)
                        tb.SelectedValue = _tbFactorStepMaxValue;
                }
                else
                {
                    // An emptied box is refilled with the default 1.1, so SaveProperties normally
                    // finds a value.
                    tb.SelectedValue = 1.1;
                }
            }
        }
    }
}
