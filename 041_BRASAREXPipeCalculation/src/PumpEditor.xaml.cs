using System.Windows;
using BRASAREX.WelmeRen.Common;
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
			Title = IoC.Language.Text(PumpEditorText.TitleId);
			_btImport.Content = IoC.Language.Text(PumpEditorText.ImportId);
			_cName.Header = IoC.Language.Text(PumpEditorText.PumpDisplayNameId);
			_cMinSpeed.Header = IoC.Language.Text(PumpEditorText.PumpMinSpeedId);
			_cMaxSpeed.Header = IoC.Language.Text(PumpEditorText.PumpMaxSpeedId);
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
