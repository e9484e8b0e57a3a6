/*
 * Backs the attached-file section for a fixed list of nodes. It labels the open button with the
 * shared document's file name, or with a generic text when nodes differ or no document is found,
 * and it shows either the import button or a notice, depending on the data provider. Importing
 * assigns the chosen document to every edited node through one registered container command, then
 * refreshes the open command, the label and the button visibility.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.SchemaEditor
{
    class NodeDocumentSectionVM : ViewModelBase
    {
        public NodeDocumentSectionVM(IEnumerable<INode> editedNodes)
        {
            // A null list throws; an empty one is accepted and keeps the default label.
            if (editedNodes == null)
            {
                throw new ArgumentNullException(nameof(editedNodes));
            }

            _editedNodes.AddRange(editedNodes);

            if (_editedNodes.Count == 0)
            {
                return;
            }

            var firstNode = _editedNodes.First();

            // A name is shown only if every node has the same DocumentId; ids "a","a" show a's
            // file name, while "a","b" give the generic label.
            if (_editedNodes.All(n => n.DocumentId == firstNode.DocumentId))
            {
                DisplayCurrentDocumentName(firstNode.DocumentId);
            }
            else
            {
                DisplayCurrentDocumentName(null);
            }
        }

        #region Accessors
        /// <summary>
        /// Created on first access and cached; its CanExecute re-reads CanOpenDocument, which can
        /// change after an import.
        /// </summary>
        public System.Windows.Input.ICommand OpenDocumentCommand => _openDocumentCommand ??
            (_openDocumentCommand = new RelayCommand(args => CanOpenDocument, args => OpenDocument()));

        public Visibility OpenDocumentButtonVisibility => CanOpenDocument ? Visibility.Visible : Visibility.Collapsed;

        public string OpenDocumentButtonText
        {
            get
            {
                return _openDocumentButtonText;
            }
            set
            {
                _openDocumentButtonText = value;
                RaisePropertyChanged(nameof(OpenDocumentButtonText));
            }
        }

        public System.Windows.Input.ICommand ImportDocumentCommand => _importDocumentCommand ??
            (_importDocumentCommand = new RelayCommand(args => CanImportDocument, args => ImportDocument()));

        public Visibility ImportDocumentButtonVisibility =>
            CanImportDocument ? Visibility.Visible : Visibility.Collapsed;

        public Visibility NoImportTextVisibility =>
            !CanImportDocument ? Visibility.Visible : Visibility.Collapsed;
        #endregion

        /// <summary>
        /// Opening needs at least one node with a document and a data provider that can export
        /// documents.
        /// </summary>
        bool CanOpenDocument =>
            _editedNodes.Any(n => !string.IsNullOrEmpty(n.DocumentId)) &&
            IoC.Shell.DataProvider.CanExportDocuments;

        bool CanImportDocument =>
            IoC.Shell.DataProvider.CanImportDocuments;

        #region Methods
        void OpenDocument()
        {
            foreach (INode node in _editedNodes.Where(n => !string.IsNullOrEmpty(n.DocumentId)))
            {
                node.OpenDocumentForEditing(node.SaveDocumentUpdateTime);
            }
        }

        /// <summary>
        /// Cuts str to maxLength characters and adds "..." only when something was cut; a
        /// 35-character name with maxLength 30 keeps its first 30 characters plus "...".
        /// </summary>
        string TruncateLongString(string str, int maxLength)
        {
            var shortenedString = str.Substring(0, Math.Min(str.Length, maxLength));

            if (shortenedString.Length < str.Length)
            {
                return shortenedString + "...";
            }

            return shortenedString;
        }

        void DisplayCurrentDocumentName(string docInternalName)
        {
            string defaultText = IoC.LanguageIsEnglish ? "Open Document" : "Открыть документ";

            if (docInternalName == null)
            {
                OpenDocumentButtonText = defaultText;
                return;
            }

            // The id is looked up among the provider's documents; an id with no match falls back
            // to the default label.
            Document editedDocument = IoC.Shell.DataProvider.Documents().FirstOrDefault(d => d.Id == docInternalName);

            if (editedDocument != null)
            {
                OpenDocumentButtonText = string.Format(
                    IoC.LanguageIsEnglish ? "Open '{0}'" : "Открыть '{0}'",
                    TruncateLongString(editedDocument.FileName, 30));
            }
            else
            {
                OpenDocumentButtonText = defaultText;
            }
        }

        void ImportDocument()
        {
            // The dialog is owned by the shell's dialog owner; any result other than true,
            // including closing it, cancels the import.
            var dlg = new DocumentSelectionForm { Owner = IoC.Shell.OwnerForDialogs };

            bool? dialogResult = dlg.ShowDialog();

            if (dialogResult != true)
            {
                return;
            }

            string documentId = dlg.SelectedDocumentId;

            if (!string.IsNullOrEmpty(documentId))
            {
                // One SetNodeDocumentCommand per node, grouped in a single container, lets the
                // change for all nodes execute and register together.
                var cmd = new ContainerCommand((string)null);

                for (int i = 0; i < _editedNodes.Count; i++)
                {
                    var node = _editedNodes[i];
                    cmd.Add(new SetNodeDocumentCommand(node, documentId));
                }

                cmd.Execute().Register();

                // After the document changes, the open command's enabled state, the button label
                // and its visibility are refreshed; the label uses the id just chosen.
                _openDocumentCommand.RefreshCanExecute();
                DisplayCurrentDocumentName(dlg.SelectedDocumentId);
                RaisePropertyChanged(nameof(OpenDocumentButtonVisibility));
            }
        }
        #endregion

        readonly List<INode> _editedNodes = new List<INode>();
        string _openDocumentButtonText = IoC.LanguageIsEnglish ? "Open Document" : "Открыть документ";
        RelayCommand _openDocumentCommand;
        RelayCommand _importDocumentCommand;
    }
}
