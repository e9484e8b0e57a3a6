/*
 * Handles a dropped file whose extension matches FileExtension.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IFileDropHandler
    {
        string FileExtension { get; }

        void Handle(string fileName);
    }
}
