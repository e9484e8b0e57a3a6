/*
 * Decides whether it covers a set of objects being deleted, then asks for confirmation.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IDeleteConfirmationHandler
    {
        bool IsApplicableFor(params IVisualObject[] deletedObjects);

        bool ConfirmDeletion();
    }
}
