using BRASAREX.WelmeRen.Common;
using System.Windows;
using BRASAREX.PipeCalculation.Properties;
using System.ComponentModel;
using System.Windows.Input;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Interaction logic for PipeEditor.xaml.
	/// </summary>
	partial class PipeEditor : Window
	{
		/// <summary>
		/// Initializes a new instance of PipeEditor class.
		/// </summary>
		public PipeEditor()
		{
			InitializeComponent();

			// The view model loads templates in its constructor, so the list is filled before the
			// window is shown.
			this.DataContext = new PipeEditorVM();

			// Load window size.
			ErrorHandler.TryReadSettings(() =>
			{
				Settings settings = Settings.Default;
				this.Width = settings.PipeEditorWidth;
				this.Height = settings.PipeEditorHeight;
			});
		}

		/// <summary>
		/// Saves layout when the window is closing.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		private void WindowClosing(object sender, CancelEventArgs e)
		{
			ErrorHandler.TrySaveSettings(() =>
			{
				Settings settings = Settings.Default;
				settings.PipeEditorWidth = this.Width;
				settings.PipeEditorHeight = this.Height;
				settings.Save();
			});
		}

		/// <summary>
		/// Handles the Esc key to close the window.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event Arguments.</param>
		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Marking the key as handled keeps Esc from reaching other handlers after the
				// window is closed.
				e.Handled = true;
				this.Close();
			}
		}
	}
}
