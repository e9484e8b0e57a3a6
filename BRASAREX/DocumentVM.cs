using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using BRASAREX.EmergencyPlan;
using Microsoft.Win32;

namespace BRASAREX
{
	/// <summary>
	/// ViewModel of the single document.
	/// </summary>
	class DocumentVM : BRASAREX.WelmeRen.Common.ViewModelBase
	{
		private readonly BRASAREX.WelmeRen.Common.Document _document;
		private readonly DocumentPanelVM _parentVM;

		private System.Windows.Controls.Image _iconImage = null;
		private bool _isSelected = false;

		private BRASAREX.WelmeRen.Common.RelayCommand _deleteCommand = null;
		private BRASAREX.WelmeRen.Common.RelayCommand _exportCommand = null;
		private BRASAREX.WelmeRen.Common.RelayCommand _renameCommand = null;
		private BRASAREX.WelmeRen.Common.RelayCommand _replaceCommand = null;
		private BRASAREX.WelmeRen.Common.RelayCommand _openCommand = null;

		// File name + document id + document type
		private List<ValueTuple<string, string, int>> _openFiles = new List<ValueTuple<string, string, int>>();

		#region Constructors and destructor

		/// <exception cref="ArgumentNullException"><paramref name="document"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="parentVM"/> is <b>null</b>.</exception>
		public DocumentVM(BRASAREX.WelmeRen.Common.Document document, DocumentPanelVM parentVM)
		{
			if (document == null) throw new ArgumentNullException("document");
			if (parentVM == null) throw new ArgumentNullException("parentVM");

			_document = document;
			_parentVM = parentVM;
		}

		#endregion

		public BRASAREX.WelmeRen.Common.Document Document
		{
			get { return _document; }
		}

		public ICommand DeleteCommand
		{
			get
			{
				return _deleteCommand ?? (_deleteCommand = new BRASAREX.WelmeRen.Common.RelayCommand(delegate { Delete(); }));
			}
		}

		public ICommand ExportCommand
		{
			get
			{
				return _exportCommand ?? (_exportCommand = new BRASAREX.WelmeRen.Common.RelayCommand(delegate { Export(); }));
			}
		}

		public ICommand RenameCommand
		{
			get
			{
				return _renameCommand ?? (_renameCommand = new BRASAREX.WelmeRen.Common.RelayCommand(delegate { Rename(); }));
			}
		}

		public ICommand ReplaceCommand
		{
			get
			{
				return _replaceCommand ?? (_replaceCommand = new BRASAREX.WelmeRen.Common.RelayCommand(delegate { Replace(); }));
			}
		}

		public ICommand OpenCommand
		{
			get
			{
				return _openCommand ?? (_openCommand = new BRASAREX.WelmeRen.Common.RelayCommand(delegate { Open(); }));
			}
		}

		/// <summary>
		/// Gets the presentation name of document.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return _document.FileName;
			}
		}

		/// <summary>
		/// Gets the document icon.
		/// </summary>
		public System.Windows.Controls.Image Icon
		{
			get
			{
				if (_iconImage == null)
				{
					// Load actual icon from OS
					_iconImage = new System.Windows.Controls.Image
					{
						Width = 16
					};

					var systemIcon = BRASAREX.WelmeRen.Common.WindowsIcons.IconFromExtension(Path.GetExtension(_document.FileName), BRASAREX.WelmeRen.Common.WindowsIcons.SystemIconSize.Small);
					if (systemIcon != null)
					{
						_iconImage.Source = Imaging.CreateBitmapSourceFromHIcon(systemIcon.Handle, new System.Windows.Int32Rect(0, 0, systemIcon.Width, systemIcon.Height), BitmapSizeOptions.FromEmptyOptions());
					}
					else // If we could not load actual icon, we will use this one
					{
						_iconImage = BRASAREX.WelmeRen.Common.UIHelpers.CreateImage("/Resources/Images/document.png", UriKind.Relative, 16, 16);
					}
				}

				return _iconImage;
			}
		}

		/// <summary>
		/// Gets/sets whether item is selected in the tree view or not.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				if (_isSelected == value)
				{
					return;
				}

				_isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}

		#region Private methods

		/// <summary>
		/// Opens file assigned to this document.
		/// </summary>
		private void Open()
		{
			if (!BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider.CanExportDocuments)
			{
				return;
			}

			string externalFileName = BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider.ExportDocument(Document.Id, true);
			if (externalFileName == null || !File.Exists(externalFileName))
			{ return; }

			// 3D сцена
			var visualElements = BRASAREX.WelmeRen.Common.IoC.Scene.Nodes(BRASAREX.WelmeRen.Common.NodeType.Point)
				.Where(item => item.DocumentId.Equals(Document.Id)).ToList();

			try
			{
				// Each opened file is recorded as name, document id and document type, so that
				// when any editor closes, every recorded file can be imported back under its own
				// document.
				_openFiles.Add((externalFileName, Document.Id, (int)Document.DocumentType));

				// EnableRaisingEvents must be set before Start, or Exited never fires and the
				// edited file is never imported.
				Process process = new Process
				{
					StartInfo = new ProcessStartInfo(externalFileName) { UseShellExecute = true },
					EnableRaisingEvents = true
				};
				process.Exited += (o, e) => BRASAREX.WelmeRen.Common.ErrorHandler.TryExecuteFileAction(() => FileClosed(o as Process, visualElements));
				process.Start();
			}
			catch (Win32Exception)
			{
				// File types can have no associated editor 
				return;
			}
		}

		/// <summary>
		/// Runs when the editor process exits. It imports back every recorded file that is no
		/// longer locked, then stamps the linked scene points with the update time.
		/// </summary>
		private void FileClosed(Process process, List<BRASAREX.WelmeRen.Common.INode> positions)
		{
			string processFileName = process?.StartInfo.FileName;
			if (string.IsNullOrEmpty(processFileName) || !File.Exists(processFileName))
			{ return; }

			if (BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider.CanImportDocuments
				&& !BRASAREX.WelmeRen.Common.IoC.Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId))
			{
				try
				{
					var isBeingUsed = true;
					foreach (var file in _openFiles.ToList())
					{
						// A file still locked by another process is skipped; if every file is
						// locked, the user is told and nothing is imported.
						if (!CheckIfFileIsBeingUsed(file.Item1))
						{
							BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider.ImportDocument(file.Item1,
								(BRASAREX.WelmeRen.Common.Document.DocumentTypes)file.Item3,
								file.Item2);
							isBeingUsed = false;
							_openFiles.Remove(file);
						}
					}
					if (isBeingUsed)
					{
						System.Windows.MessageBox.Show("The files are being used by another file, complete the operation with that file", "Info");
					}
				}
				catch { throw; }

				// Проставить PlanPosition.DocumentUpdateDateTime и обновить инфу на экране
				foreach (var position in positions)
				{
					// The timestamp is always written in invariant culture with a fixed pattern,
					// so the stored value does not depend on the user's locale.
					position.CustomFields["PlanPosition.DocumentUpdateDateTime"] = DateTime.Now.ToString("MM/dd/yyyy H:mm:ss", CultureInfo.InvariantCulture);
					try
					{
						BRASAREX.WelmeRen.Common.IoC.Scene.RaiseVisualObjectChanged(position);
					}
					catch (Exception)
					{
						// ignored
					}
				}
			}

			// Only imported files are removed from the list, so a file skipped here because it was
			// locked is tried again on a later close.
		}

		/// <summary>
		/// Returns true when the file cannot be opened for exclusive write. This covers a lock held
		/// by another process, and also a missing or inaccessible file.
		/// </summary>
		public bool CheckIfFileIsBeingUsed(string fileName)
		{
			try
			{
				using (File.Open(fileName, FileMode.Open, FileAccess.Write, FileShare.None))
				{
				}
			}
			catch (Exception)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Delete selected file.
		/// </summary>
		private void Delete()
		{
			_parentVM.DeleteDocument(this, true);
		}

		/// <summary>
		/// Export file.
		/// </summary>
		private void Export()
		{
			// Opening dialog for export document to file
			var dlg = new SaveFileDialog();
			dlg.FileName = Path.GetFileName(_document.FileName);
			dlg.Filter = (BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish) ? "All files|*.*" : "Все файлы|*.*";

			// The dialog result is treated as confirmed only when it is true; false and null both
			// cancel.
			if (dlg.ShowDialog() != true)
			{
				return;
			}

			// We open file for export and copying to selected folder
			var dataProvider = BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider;
			// The document is exported to an external file first, and that file is then copied
			// over the chosen target.
			var externalFileName = dataProvider.ExportDocument(_document.Id, true);
			if (string.IsNullOrEmpty(externalFileName))
			{
				return;
			}

			BRASAREX.WelmeRen.Common.ErrorHandler.TryExecuteFileAction(() => File.Copy(externalFileName, dlg.FileName, true));
		}

		/// <summary>
		/// Rename file.
		/// </summary>
		private void Rename()
		{
			var renameForm = new BRASAREX.WelmeRen.Common.RenameForm(_document.FileName);
			renameForm.Owner = BRASAREX.WelmeRen.Common.IoC.Shell.OwnerForDialogs;
			// The new name is stored and persisted only when the user confirms the dialog.
			if (renameForm.ShowDialog() == true)
			{
				var dataProvider = BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider;
				_document.FileName = renameForm.ResultName;
				dataProvider.UpdateDocumentProperties(_document);
				RaisePropertyChanged("DisplayName");
			}
		}

		/// <summary>
		/// Replace document.
		/// </summary>
		private void Replace()
		{
			// The parent panel decides whether importing is allowed right now; if it is not, no
			// dialog is shown.
			if (!_parentVM.EnsureThatDocumentCanBeImported())
			{
				return;
			}

			// Shows file opening dialog
			var dlg = new OpenFileDialog();

			if (dlg.ShowDialog() != true)
			{
				return;
			}

			// We open selected file and replace document data
			BRASAREX.WelmeRen.Common.IoC.Shell.DataProvider.ImportDocument(dlg.FileName, _document.DocumentType, _document.Id);
		}
        #endregion
    }
}
