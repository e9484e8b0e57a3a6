/*
 * Keeps the panel's list of circuit documents in step with the data provider and lets the user
 * import, delete and filter them. PopulateDocuments rebuilds a full sorted list in
 * _unfilteredDocuments, then copies the entries that pass the filter into the bound _documents
 * collection. It runs on every scene reload, when a filter is applied or cleared, and after an
 * external import. The filter takes effect only when FilterCommand runs, and the last-constructed
 * instance is exposed as Default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Input;
namespace BRASAREX
{
	internal sealed class DocumentPanelVM : ViewModelBase
	{
		/// <summary>
		/// Set by each constructor call, so it refers to the most recently created view model.
		/// </summary>
		public static DocumentPanelVM Default
		{
			get;
			private set;
		}
		private readonly SmartCollection<DocumentVM> _documents = new SmartCollection<DocumentVM>();
		/// <summary>
		/// Holds every circuit document, while _documents holds only the filtered subset; deletion
		/// and duplicate checks use this list.
		/// </summary>
		private readonly List<DocumentVM> _unfilteredDocuments = new List<DocumentVM>();
		private string _documentFilter = string.Empty;
		/// <summary>
		/// True only between a successful FilterDocuments and the next ClearFilter; typing filter
		/// text alone does not filter the list.
		/// </summary>
		private bool _documentsAreFiltered;
		private RelayCommand _importCommand;
		private RelayCommand _filterCommand;
		private RelayCommand _clearFilterCommand;
		private DeleteAllDocumentsShellCommand _deleteAllDocumentsCommand;
		public ICommand ImportCommand
		{
			get
			{
				return _importCommand ?? (_importCommand = new RelayCommand(delegate(object args)
				{
					ImportDocument();
				}));
			}
		}
		public ICommand FilterCommand
		{
			get
			{
				if (_filterCommand == null)
				{
					_filterCommand = new RelayCommand((object args) => !string.IsNullOrEmpty(DocumentFilter), delegate(object args)
					{
						FilterDocuments();
					});
					// Subscribed once, when the command is first created, so the Filter button
					// enables and disables as the filter text changes.
					base.PropertyChanged += delegate(object o, PropertyChangedEventArgs e)
					{
						if (e.PropertyName == "DocumentFilter")
						{
							_filterCommand.RefreshCanExecute();
						}
					};
				}
				return _filterCommand;
			}
		}
		public ICommand ClearFilterCommand
		{
			get
			{
				return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand((object args) => _documentsAreFiltered, delegate(object args)
				{
					ClearFilter();
				}));
			}
		}
		public DeleteAllDocumentsShellCommand DeleteAllDocumentsCommand
		{
			get
			{
				return _deleteAllDocumentsCommand ?? (_deleteAllDocumentsCommand = new DeleteAllDocumentsShellCommand());
			}
		}
		public ReadOnlyObservableCollection<DocumentVM> Documents
		{
			get
			{
				// Each read wraps the same live collection, so bound views still see later
				// changes.
				return new ReadOnlyObservableCollection<DocumentVM>(_documents);
			}
		}
		public DocumentPanelVM()
		{
			Default = this;
			IoC.Scene.SceneReloaded += delegate
			{
				PopulateDocuments();
			};
		}
		private void PopulateDocuments()
		{
			IDataProvider dataProvider = IoC.Shell.DataProvider;
			_documents.Clear();
			_unfilteredDocuments.Clear();
			// Only circuit documents are listed, sorted by file name, each wrapped with a
			// back-reference to this view model.
			_unfilteredDocuments.AddRange(from d in dataProvider.Documents().Where((Document d) => d.DocumentType == Document.DocumentTypes.CircuitDocument).OrderBy((Document d) => d.FileName)
				select new DocumentVM(d, this));
			_documents.AddRange(_unfilteredDocuments.Where(DocumentIsVisible));
		}
		private bool DocumentIsVisible(DocumentVM documentVM)
		{
			if (documentVM == null)
			{
				throw new ArgumentNullException("documentVM");
			}
			if (!_documentsAreFiltered)
			{
				return true;
			}
			// Case-insensitive substring match: with the filter "Pump", a document named
			// "main_pump" is shown.
			return documentVM.DisplayName.ToLower().Contains(DocumentFilter.ToLower());
		}
		public string DocumentFilter
		{
			get
			{
				return _documentFilter;
			}
			set
			{
				if (!(_documentFilter == value))
				{
					_documentFilter = value;
					// Emptying the text while a filter is active removes the filter; the nested
					// DocumentFilter assignment in ClearFilter ends at once because the value is
					// already empty.
					if (string.IsNullOrEmpty(_documentFilter) && _documentsAreFiltered)
					{
						ClearFilter();
					}
					RaisePropertyChanged("DocumentFilter");
				}
			}
		}
		private void FilterDocuments()
		{
			// Whitespace-only text passes the command's CanExecute check but is ignored here.
			if (!string.IsNullOrWhiteSpace(DocumentFilter))
			{
				_documentsAreFiltered = true;
				PopulateDocuments();
				_filterCommand.RefreshCanExecute();
				_clearFilterCommand.RefreshCanExecute();
			}
		}
		private void ClearFilter()
		{
			DocumentFilter = string.Empty;
			_documentsAreFiltered = false;
			PopulateDocuments();
			_filterCommand.RefreshCanExecute();
			_clearFilterCommand.RefreshCanExecute();
		}
		public bool EnsureThatDocumentCanBeImported()
		{
			IDataProvider dataProvider = IoC.Shell.DataProvider;
			// Only a file-backed provider that cannot yet import gets a prompt; import goes on
			// only if the user agrees and saving makes import possible.
			if (!dataProvider.CanImportDocuments && dataProvider is IFileDataProvider)
			{
				string text = IoC.LanguageIsEnglish ? "You need to save the schema to some file in order to be able to import a document. Do you want to save the schema now?" : "Чтобы иметь возможность импортиовать документ, нужно предварительно сохранить сеть. Выполнить сохранение сейчас?";
				if (IoC.MessageBox.ShowAskMessage(text, false) != MessageBoxResult.Yes)
				{
					return false;
				}
				((IFileDataProvider)dataProvider).Save();
				if (!dataProvider.CanImportDocuments)
				{
					return false;
				}
			}
			return true;
		}
		private void ImportDocument()
		{
			if (!EnsureThatDocumentCanBeImported())
			{
				return;
			}
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				CheckFileExists = true,
				CheckPathExists = true,
				Multiselect = true
			};
			if (openFileDialog.ShowDialog() != true)
			{
				return;
			}
			string[] fileNames = openFileDialog.FileNames;
			foreach (string assetFileName in fileNames)
			{
				// Each chosen file is imported as a circuit document; the panel list is not
				// rebuilt in this method.
				IoC.Shell.DataProvider.ImportDocument(assetFileName, Document.DocumentTypes.CircuitDocument, null);
			}
		}
		public void DeleteDocument(DocumentVM document, bool askUser = true)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			if (askUser)
			{
				string text = (IoC.LanguageIsEnglish ? "Delete the document called '{0}'?" : "Удалить документ '{0}'?");
				string message = string.Format(text, document.DisplayName);
				if (IoC.MessageBox.ShowAskMessage(message, false) != MessageBoxResult.Yes)
				{
					return;
				}
			}
			IDataProvider dataProvider = IoC.Shell.DataProvider;
			// The provider deletes only documents this panel knows about, and the entry leaves
			// both lists without a full rebuild.
			if (_unfilteredDocuments.Contains(document))
			{
				dataProvider.DeleteDocument(document.Document.Id);
				_unfilteredDocuments.Remove(document);
				if (_documents.Contains(document))
				{
					_documents.Remove(document);
				}
			}
		}
		public void ImportDocument(Document document)
		{
			if (document == null)
			{
				throw new ArgumentNullException("document");
			}
			// A document already listed is ignored; otherwise the rebuild is queued on the UI
			// dispatcher, so it runs later, on the thread that owns the bound collection.
			if (_unfilteredDocuments.Any((DocumentVM d) => d.Document.Id == document.Id))
			{
				return;
			}
			System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(PopulateDocuments), new object[0]);
		}
	}
}
