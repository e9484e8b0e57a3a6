/*
 * Handler called with a Document being imported.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IDocumentImportHandler
    {
        void ImportDocument(Document document);
    }
}
