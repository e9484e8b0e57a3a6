using System.IO;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// A document stored by a data provider: an attached file, an image or a data document of a
    /// service. Id is the name under which the provider keeps it.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// Stored as a number with the document, so new types go at the end.
        /// </summary>
        public enum DocumentTypes
        {
            Other,
            Image,
            Word,
            File,
            AttachedDocument,
            CircuitDocument,
            Background,
            BackgroundImage,
            SvgImage,
            Service,
            DotNone
        }

        public Document(IDataProvider dataProvider, string id, string fileName,
            DocumentTypes documentType = DocumentTypes.AttachedDocument, FieldCollection customFields = null)
        {
            DataProvider = dataProvider;
            Id = id;
            FileName = fileName;
            DocumentType = documentType;
            CustomFields = customFields ?? new FieldCollection();
        }

        public IDataProvider DataProvider { get; }

        public string Id { get; }

        /// <summary>
        /// The name the user gave the file; a rename goes back through UpdateDocumentProperties.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// For example ".pdf".
        /// </summary>
        public string FileNameExtension => Path.GetExtension(FileName);

        public DocumentTypes DocumentType { get; }

        public FieldCollection CustomFields { get; }
    }
}
