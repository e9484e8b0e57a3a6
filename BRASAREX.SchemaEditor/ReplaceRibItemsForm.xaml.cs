using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	partial class ReplaceRibItemsForm : Window
	{
		public ReplaceRibItemsForm()
		{
			InitializeComponent();

			var viewModel = new ReplaceRibItemsFormVM();

			//при необходимости скрыть форму, когда запускается алгоритм выбора типа вм
			viewModel.OnFormHiding += (o, e) => Hide();

			//при необходимости снова отобразить форму
			viewModel.OnFormShow += (o, e) => Show();

			//после замены форма закрывается
			viewModel.OnFormClose += (o, e) => Close();

			DataContext = viewModel;
		}

		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing by any route, including the title bar, turns the display mode off.
			IoC.Scene.DisableDisplayMode(ReplaceRibItemsMode.ModeId);
		}
	}
}
