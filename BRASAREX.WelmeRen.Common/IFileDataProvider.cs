/*
 * A data provider backed by a named file, adding load and save-as by file name and closing all
 * files.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IFileDataProvider : IDataProvider
    {
        string FileName { get; }

        string FileExtension { get; }

        bool Load(string fileName, bool mergeOption = false);

        bool SaveAs(string fileName);

        void CloseAllFiles();
    }
}
