using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Linq;
using System.ComponentModel;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Lists only AttachedDocument documents, sorted by file name and optionally filtered. It
	/// raises DocumentWasSelected when an existing document is chosen or a new one is imported.
	/// </summary>
	public class DocumentSelectionFormVM : ViewModelBase
	{
		/// <summary>
		/// A temporary list of documents used to populate grid items
		/// </summary>
		private readonly SmartCollection<DocumentVM> _documents = new SmartCollection<DocumentVM>();

		private DocumentVM _selectedDocument;
		/// <summary>
		/// Only Filter sets this. While it is true, PopulateDocuments keeps just the names that
		/// contain DocumentFilter, ignoring case.
		/// </summary>
		private bool _documentsAreFiltered = false;
		private string _documentFilter;
		private RelayCommand _importDocumentCommand;
		private RelayCommand _selectExistingDocumentCommand;
		private RelayCommand _filterCommand;
		private RelayCommand _clearFilterCommand;


		/// <summary>
		/// Initializes a new viewmodel for document selection
		/// </summary>
		public DocumentSelectionFormVM()
		{
			PopulateDocuments();
		}


		/// <summary>
		/// Gets the filter string
		/// </summary>
		public string DocumentFilter
		{
			get { return _documentFilter; }
			set
			{
				// This check also ends the re-entry when ClearFilter writes an empty filter back
				// through this setter.
				if (_documentFilter == value)
					return;

				// Typing does not filter by itself; FilterCommand applies it. Clearing the text
				// while a filter is applied restores the full list at once.
				_documentFilter = value;

				// update the documents displayed in the list
				if (string.IsNullOrEmpty(_documentFilter) && _documentsAreFiltered)
					ClearFilter();

				RaisePropertyChanged(nameof(DocumentFilter));
			}
		}

		/// <summary>
		/// Gets the currently selected document
		/// </summary>
		public DocumentVM SelectedDocument
		{
			get { return _selectedDocument; }
			set
			{
				if (_selectedDocument == value)
					return;

				_selectedDocument = value;
				RaisePropertyChanged(nameof(SelectedDocument));
			}
		}

		/// <summary>
		/// Internal name of the selected document
		/// </summary>
		public string SelectedDocumentInternalName { get; private set; }


		#region Commands

		/// <summary>
		/// Gets the command to import a document
		/// </summary>
		public ICommand ImportDocumentCommand
		{
			get
			{
				return _importDocumentCommand ?? (_importDocumentCommand = new RelayCommand(args =>
				{
					ImportDocument();
				}));
			}
		}

		/// <summary>
		/// Gets the command to select selected existing document
		/// </summary>
		public ICommand SelectExistingDocumentCommand
		{
			get
			{
				if (_selectExistingDocumentCommand == null)
				{
					_selectExistingDocumentCommand = new RelayCommand(args =>
					{
						return SelectedDocument != null;
					},
					args =>
					{
						SelectExistingDocument();
					});

					// The CanExecute refresh is wired up the first time the command is read, so
					// the button follows SelectedDocument.
					PropertyChanged += delegate (object o, PropertyChangedEventArgs e)
					{
						if (e.PropertyName == nameof(SelectedDocument))
							_selectExistingDocumentCommand.RefreshCanExecute();
					};
				}
				return _selectExistingDocumentCommand;
			}
		}

		/// <summary>
		/// Gets the command to filter the documents list
		/// </summary>
		public ICommand FilterCommand
		{
			get
			{
				if (_filterCommand == null)
				{
					_filterCommand = new RelayCommand(args =>
					{
						return !string.IsNullOrEmpty(DocumentFilter);
					},
					args =>
					{
						Filter();
					});

					// Filtering is enabled only while the filter text is non-empty.
					PropertyChanged += delegate (object o, PropertyChangedEventArgs e)
					{
						if (e.PropertyName == nameof(DocumentFilter))
							_filterCommand.RefreshCanExecute();
					};
				}
				return _filterCommand;
			}
		}

		/// <summary>
		/// Gets the command to clear filter
		/// </summary>
		public ICommand ClearFilterCommand
		{
			get
			{
				if (_clearFilterCommand == null)
				{
					_clearFilterCommand = new RelayCommand(args =>
					{
						return _documentsAreFiltered;
					},
					args =>
					{
						ClearFilter();
					});

					// _documentsAreFiltered raises no change of its own, so this re-queries
					// whenever DocumentFilter changes.
					PropertyChanged += delegate (object o, PropertyChangedEventArgs e)
					{
						if (e.PropertyName == nameof(DocumentFilter))
							_clearFilterCommand.RefreshCanExecute();
					};
				}
				return _clearFilterCommand;
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// Raised when a document was selected
		/// </summary>
		public event EventHandler DocumentWasSelected;

		/// <summary>
		/// Gets an observable collection of documents
		/// </summary>
		public ReadOnlyObservableCollection<DocumentVM> Documents
		{
			get
			{
				// A new read-only wrapper is created on each read. It still tracks _documents,
				// which PopulateDocuments refills in place rather than replacing.
				return new ReadOnlyObservableCollection<DocumentVM>(_documents);
			}
		}

		/// <summary>
		/// Signals the selection of a document with the specified internal name
		/// </summary>
		/// <param name="documentInternalName"></param>
		private void SelectDocument(string documentInternalName)
		{
			// A null or empty name raises nothing, so the dialog stays open.
			if (string.IsNullOrEmpty(documentInternalName))
				return;

			SelectedDocumentInternalName = documentInternalName;
			if (DocumentWasSelected != null)
				DocumentWasSelected(this, EventArgs.Empty);
		}

		/// <summary>
		/// Populates the document lsit
		/// </summary>
		private void PopulateDocuments()
		{
			var dataProvider = IoC.Shell.DataProvider;
			_documents.Clear();
			// DocumentIsVisible is evaluated per document, so _documentsAreFiltered and
			// DocumentFilter must be set before this call.
			_documents.AddRange(dataProvider.Documents()
				.Where(d => d.DocumentType == Document.DocumentTypes.AttachedDocument)
				.Where(DocumentIsVisible)
				.OrderBy(d => d.FileName)
				.Select(d => new DocumentVM(d)));
		}

		/// <summary>
		/// Determines whether the specified document is to be displayed in the list
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		private bool DocumentIsVisible(Document document)
		{
			if (!_documentsAreFiltered)
				return true;
			// This is a case-insensitive substring match using the current culture; for example,
			// filter "rep" matches "Report.PDF".
			return document.FileName.ToLower().Contains(DocumentFilter.ToLower());
		}

		/// <summary>
		/// Imports an external document
		/// </summary>
		private void ImportDocument()
		{
			var dataProvider = IoC.Shell.DataProvider;
			// If the provider cannot import, no file dialog is shown and nothing happens.
			if (!dataProvider.CanImportDocuments)
				return;

			var dlg = new OpenFileDialog();
			if (!dlg.ShowDialog().Value)
				return;

			// import the new document
			var internalName = dataProvider.ImportDocument(dlg.FileName, Document.DocumentTypes.AttachedDocument, null);
			// The imported document is selected at once, so importing also completes the dialog
			// through DocumentWasSelected.
			SelectDocument(internalName);
		}

		/// <summary>
		/// Selects an existing document
		/// </summary>
		private void SelectExistingDocument()
		{
			if (SelectedDocument == null)
				return;
			SelectDocument(SelectedDocument.Document.Id);
		}

		/// <summary>
		/// Applies filter to documents list and updates it
		/// </summary>
		private void Filter()
		{
			if (string.IsNullOrEmpty(DocumentFilter))
				return;

			// The flag is set before repopulating because DocumentIsVisible reads it.
			_documentsAreFiltered = true;
			PopulateDocuments();
			if (_clearFilterCommand != null)
				_clearFilterCommand.RefreshCanExecute();
		}

		/// <summary>
		/// Clears filter and updates documents list
		/// </summary>
		private void ClearFilter()
		{
			// Clearing the text first keeps DocumentFilter and the flag consistent before the full
			// list is reloaded.
			DocumentFilter = "";
			_documentsAreFiltered = false;
			PopulateDocuments();
		}

		#endregion
	}
}
