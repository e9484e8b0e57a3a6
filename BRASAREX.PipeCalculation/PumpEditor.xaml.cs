using System.Windows;
using System.Windows.Input;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Редактор типов насосов (шаблоны насосов из PumpTemplateService).
	/// </summary>
	partial class PumpEditor : Window
	{
		public PumpEditor()
		{
			InitializeComponent();
			this.DataContext = new PumpEditorVM();
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}
	}
}
