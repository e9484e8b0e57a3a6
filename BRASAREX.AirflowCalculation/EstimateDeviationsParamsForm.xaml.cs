/*
 * Edits the pass count used when estimating flow deviations. The constructor loads
 * QDeviationCalculationProperties.Default.MaxPassesCount into _tbMaxPasses, and SaveProperties
 * writes it back only when the control holds a valid value.
 */
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal partial class EstimateDeviationsParamsForm : Window
	{
		public EstimateDeviationsParamsForm()
		{
			InitializeComponent();
			// This must run after InitializeComponent, because InitializeComponent creates
			// _tbMaxPasses.
			PopulateProperties();
		}
		
		private void PopulateProperties()
		{
			var properties = QDeviationCalculationProperties.Default;

			_tbMaxPasses.SetSelectedValue(properties.MaxPassesCount);
		}
		
		public void SaveProperties(object sender, EventArgs e)
		{
			var properties = QDeviationCalculationProperties.Default;
			if (_tbMaxPasses.SelectedValue.HasValue && _tbMaxPasses.SelectedValueIsValid())
			{
				if(_tbMaxPasses.SelectedValue.HasValue)
					properties.MaxPassesCount = (int)_tbMaxPasses.SelectedValue.Value;
			}
			// The window closes whether or not a value was stored.
			Close();
		}
	}
}
