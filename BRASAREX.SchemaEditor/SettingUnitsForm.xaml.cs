/*
 * Dialog window bound to a new SettingUnitsFormVM; it restores its width and height from
 * application settings when built and saves them on closing. Escape cancels the dialog by setting
 * DialogResult to false.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.SchemaEditor
{
	internal partial class SettingUnitsForm : Window
	{
		#region Конструкторы по умолчанию и основные

		public SettingUnitsForm()
		{
			InitializeComponent();

			DataContext = new SettingUnitsFormVM();

			ErrorHandler.TryReadSettings(() =>
			{
				var settings = Properties.Settings.Default;
				Width = settings.SettingUnitsFormWidth;
				Height = settings.SettingUnitsFormHeight;
			});
		}

		#endregion

		#region Обработчики событий

		void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
			=> ErrorHandler.TrySaveSettings(() =>
			{
				var settings = Properties.Settings.Default;
				settings.SettingUnitsFormWidth = Width;
				settings.SettingUnitsFormHeight = Height;
				settings.Save();
			});

		void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Marking the key handled stops the Escape press from routing further once the
				// dialog result is set.
				e.Handled = true;
				this.DialogResult = false;
			}
		}

		#endregion
	}
}
