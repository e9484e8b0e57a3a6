/*
 * Edits the shared WaterFlowCalculationProperties.Default settings. The constructor copies each
 * stored value into its input control, and SaveProperties writes values back before closing the
 * window. Choosing the calculation method whose tag is "Mkr" shows the factor step controls, and
 * any other method hides them. The factor step is kept between 1.01 and 1.5 by clamping on each
 * value change, and 1.1 is used when the stored value is outside that range or the box is empty.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Interaction logic for WaterFlowCalculationParamsForm.xaml.
	/// </summary>
	internal partial class WaterFlowCalculationParamsForm : Window
	{
		#region Fields

		/// <summary>
		/// Minimum value of factor step.
		/// </summary>
		private readonly double _tbFactorStepMinValue = 1.01;
		
		/// <summary>
		/// Maximum value of factor step.
		/// </summary>
		private readonly double _tbFactorStepMaxValue = 1.5;

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Creates a new instance of WaterFlowCalculationParamsForm class.
		/// </summary>
		public WaterFlowCalculationParamsForm()
		{
			// InitializeComponent must run first, because PopulateProperties writes into the
			// controls it creates.
			this.InitializeComponent();
			this.PopulateProperties();
		}

		/// <summary>
		/// Populates the window properties.
		/// </summary>
		private void PopulateProperties()
		{
			WaterFlowCalculationProperties settings = WaterFlowCalculationProperties.Default;
			this._tbMaxError.SetSelectedValue(settings.MaxError);
			this._tbMaxIterations.SetSelectedValue(settings.MaxIterationCount);
			// A stored step outside 1.01 to 1.5 falls back to 1.1. For example, 2.0 is shown as
			// 1.1, while 1.5 itself is kept.
			this._tbFactorStep.SetSelectedValue(settings.ContourFlowMethodFactorStep <= 1.5 && settings.ContourFlowMethodFactorStep >= 1.01 ? settings.ContourFlowMethodFactorStep : 1.1);
			this._tbFixedQPumpMaxPressure.SetSelectedValue(settings.FixedQPumpMaxPressure);
			this._tbFixedQPumpMaxPressure.Unit = IoC.LanguageIsEnglish ? "mmH2O" : "мм вод ст";
			this._tbFixedQPumpDelta.SetSelectedValue(settings.FixedQPumpDelta);
			// Selects each item whose Tag equals the stored method. If no Tag matches, nothing is
			// selected here.
			foreach(ComboBoxItem item in this._cbCalculationMethod.Items)
			{
				if ((string)item.Tag == settings.CalculationMethod)
				{
					item.IsSelected = true;
				}
			}
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Saves window properties.
		/// </summary>
		public void SaveProperties(object sender, System.EventArgs e)
		{
			WaterFlowCalculationProperties settings = WaterFlowCalculationProperties.Default;

			// A field that is empty or fails validation keeps its previous setting instead of
			// being overwritten.
			if(this._tbMaxError.SelectedValue.HasValue && this._tbMaxError.SelectedValueIsValid())
			{
				settings.MaxError = this._tbMaxError.SelectedValue.Value;
			}

			if(this._tbMaxIterations.SelectedValue.HasValue && this._tbMaxIterations.SelectedValueIsValid())
			{
				settings.MaxIterationCount = (int)this._tbMaxIterations.SelectedValue.Value;
			}

			// Unlike the other fields, the factor step is only checked for a value, because
			// TbFactorStepOnSelectedValueChanged already clamps it into range.
			if(this._tbFactorStep.SelectedValue.HasValue)
			{
				settings.ContourFlowMethodFactorStep = this._tbFactorStep.SelectedValue.Value;
			}

			if(this._cbCalculationMethod.SelectedItem != null)
			{
				// The Tag holds the method key that is stored in settings and matched again by
				// PopulateProperties.
				settings.CalculationMethod = (string)(this._cbCalculationMethod.SelectedItem as ComboBoxItem).Tag;
			}

			if(this._tbFixedQPumpMaxPressure.SelectedValue.HasValue && this._tbFixedQPumpMaxPressure.SelectedValueIsValid())
			{
				settings.FixedQPumpMaxPressure = this._tbFixedQPumpMaxPressure.SelectedValue.Value;
			}

			if(this._tbFixedQPumpDelta.SelectedValue.HasValue && this._tbFixedQPumpDelta.SelectedValueIsValid())
			{
				settings.FixedQPumpDelta = this._tbFixedQPumpDelta.SelectedValue.Value;
			}

			this.Close();
		}

		/// <summary>
		/// Handles combo box selection change to show and hide UI elements.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters.</param>
		private void CbCalculationMethodOnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// The handler can run before these named controls are assigned, such as while the
			// window is still being built, so it returns early in that case.
			if (this._tbFactorStepText == null || this._tbFactorStep == null)
			{
				return;
			}

			ComboBox comboBox = sender as ComboBox;
			if(comboBox != null)
			{
				ComboBoxItem selectedItem = comboBox.SelectedValue as ComboBoxItem;
				object selectedValue = selectedItem == null ? null : selectedItem.Tag;
				if(selectedValue != null && selectedValue.Equals("Mkr"))
				{
					this._tbFactorStepText.Visibility = Visibility.Visible;
					this._tbFactorStep.Visibility = Visibility.Visible;
				}
				else
				{
					this._tbFactorStepText.Visibility = Visibility.Hidden;
					this._tbFactorStep.Visibility = Visibility.Hidden;
				}
			}
		}

		/// <summary>
		/// Handles factor step text box value changes to set final border values.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event parameters.</param>
		private void TbFactorStepOnSelectedValueChanged(object sender, System.EventArgs e)
		{
			if(this._tbFactorStep == null)
			{
				return;
			}

			SmartNumericTextBox tbFactorStep = sender as SmartNumericTextBox;
			if(tbFactorStep != null)
			{
				if(tbFactorStep.SelectedValue.HasValue)
				{
					// The 0.0001 tolerance leaves values that are only rounding noise away from a
					// bound untouched. For example, 1.0 becomes 1.01 and 1.6 becomes 1.5, but
					// 1.00995 stays. If assigning the bound raises this handler again, the bound
					// passes through unchanged.
					if(tbFactorStep.SelectedValue.Value - this._tbFactorStepMinValue < -0.0001)
					{
						tbFactorStep.SelectedValue = this._tbFactorStepMinValue;
					}
					else if(tbFactorStep.SelectedValue.Value - this._tbFactorStepMaxValue > 0.0001)
					{
						tbFactorStep.SelectedValue = this._tbFactorStepMaxValue;
					}
				}
				else
				{
					// An empty box is reset to 1.1, the same fallback that PopulateProperties
					// uses.
					tbFactorStep.SelectedValue = 1.1;
				}
			}
		}

		#endregion
	}
}
