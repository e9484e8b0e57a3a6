/*
 * Handler called with a Document being deleted.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IDocumentDeletionHandler
    {
        void DeleteDocument(Document document);
    }
}
