/*
 * Dialog that collects CSV export options through its view model. On Export it sets DialogResult,
 * copies the view model's Data, and closes. Escape closes it without setting Data.
 */
using System.Windows;
using System.Windows.Input;
using BRASAREX.CadIntegration.UI.StringConversionBase;

namespace BRASAREX.CadIntegration.UI.Export.Csv
{
	/// <summary>
	/// Логика взаимодействия для ExportFromCsvForm.xaml
	/// </summary>
	internal partial class ExportFromCsvForm
	{
		public ExportStringDataBase Data { get; private set; }

		public ExportFromCsvForm()
		{
			InitializeComponent();

			var vm = new ExportFromCsvFormViewModel(this);
			DataContext = vm;
		}

		private void Export(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
			// Data is copied only here, so the caller sees it only after Export was pressed.
			Data = ((ExportFromCsvFormViewModel) DataContext).Data;
			Close();
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Marked handled so the key press goes no further once the window closes.
				e.Handled = true;
				Close();
			}
		}

		private void UIElement_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			((System.Windows.Controls.TextBox) sender).Text = null;
		}
	}
}
