/*
 * Attaches a file to the given node.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IFileAttachmentHandler
    {
        void Attach(INode node);
    }
}
