/*
 * Contract for a scheme data source: capability flags, loading with an optional merge, comparing
 * schemes in a package, saving, and managing attached documents and pending checkup rules.
 */
using System.Collections.Generic;
using System.IO.Packaging;

namespace BRASAREX.WelmeRen.Common
{
    public interface IDataProvider
    {
        bool IsDefault { get; }

        string SchemaName { get; }

        bool CanExportDocuments { get; }

        bool CanImportDocuments { get; }

        bool CanSaveScene { get; }

        bool Load(bool mergeOption = false);

        (List<System.Guid> createdRibsIds, List<System.Guid> createdRibItemsIds) CompareSchemes(Package package, bool isOriginal = false);

        /// <summary>
        /// Reads positions as nodes from an OPC package opened through System.IO.Packaging.
        /// </summary>
        IEnumerable<INode> LoadPositions(Package package);

        void AfterLoad();
 
        bool Save();

        bool SaveAs();

        IEnumerable<Document> Documents();

        IEnumerable<ICheckupRule> GetPendingCheckupRules();

        string ExportDocument(string id, bool saveFileName = true);

        void ReadDocument(string id, System.Action<System.IO.Stream> readAction);

        /// <summary>
        /// With defaults, the file is imported as an attached document with no preset id; the
        /// result is a string.
        /// </summary>
        string ImportDocument(string externalFileName, Document.DocumentTypes docType = Document.DocumentTypes.AttachedDocument, string id = null);

        void AddPendingCheckupRules(ICheckupRule[] rules);
        void DeleteDocument(string id);

        void UpdateDocumentProperties(Document document);
    }
}
