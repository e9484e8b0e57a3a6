/*
 * Modal dialog for choosing a heat model type, with ModelType bound from XAML through DataContext.
 * Create confirms the choice. Escape closes the dialog without setting DialogResult, so ShowDialog
 * returns false.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	internal partial class HeatModelTypeSelectionForm
	{
		#region Properties

		/// <summary>
		/// Preselected type that is shown until the user picks another.
		/// </summary>
		public HeatModelTypes ModelType { get; set; } = HeatModelTypes.Default;

		#endregion

		#region Constructor

		public HeatModelTypeSelectionForm()
		{
			InitializeComponent();
			// Bindings in the XAML resolve against this form, including ModelType.
			DataContext = this;
		}
		#endregion

		#region Event handlers

		private void Create(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			Close();
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Escape)
			{
				return;
			}

			Close();
			// Handled stops the Escape key from being processed any further.
			e.Handled = true;
		}
		#endregion
	}
}
