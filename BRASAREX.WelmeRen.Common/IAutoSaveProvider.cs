/*
 * A file data provider that can write an autosave and delete that file.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IAutoSaveProvider : IFileDataProvider
    {
        bool AutoSave();

        void DeleteAutoSaveFile();
    }
}
