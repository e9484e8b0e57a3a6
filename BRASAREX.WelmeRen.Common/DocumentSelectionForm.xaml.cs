/*
 * Hosts DocumentSelectionFormVM as DataContext, restores window size from settings, and closes
 * with DialogResult true when the view model reports a selection, leaving its internal name in
 * SelectedDocumentId; the size is saved again on closing.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
	public partial class DocumentSelectionForm : Window
	{
		public DocumentSelectionForm()
		{
			InitializeComponent();

			ErrorHandler.TryReadSettings(() =>
			{
				var s = Properties.Settings.Default;
				Width = s.DocumentSelectionFormWidth;
				Height = s.DocumentSelectionFormHeight;
			});

			ViewModel = new DocumentSelectionFormVM();
			ViewModel.DocumentWasSelected += (o, e) =>
			{
				SelectedDocumentId = ViewModel.SelectedDocumentInternalName;
				// Setting DialogResult closes the window, so the form has to be opened with
				// ShowDialog; WPF throws otherwise.
				DialogResult = true;
			};

			_tbFilter.Focus();
		}


		/// <summary>
		/// ViewModel
		/// </summary>
		public DocumentSelectionFormVM ViewModel
		{
			get { return DataContext as DocumentSelectionFormVM; }
			set { DataContext = value; }
		}

		/// <summary>
		/// Guid ID of the selected document
		/// </summary>
		public string SelectedDocumentId { get; private set; }

		#region EventHandlers
		private void WindowClosing(object sender, CancelEventArgs e)
		{
			ErrorHandler.TrySaveSettings(() =>
			{
				var s = Properties.Settings.Default;
				s.DocumentSelectionFormWidth = Width;
				s.DocumentSelectionFormHeight = Height;
				s.Save();
			});
		}
		#endregion
	}
}
