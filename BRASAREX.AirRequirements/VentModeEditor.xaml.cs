using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Окно режимов проветривания: создание, удаление, параметры режима и выбор режима для участка
	/// </summary>
	internal partial class VentModeEditor : Window
	{
		public VentModeEditor(MineSection section)
		{
			InitializeComponent();
			DataContext = ViewMode = new VentModeEditorVM(section);
		}

		public VentModeEditorVM ViewMode { get; }

		private void BtSelectClick(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
