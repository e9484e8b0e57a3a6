/*
 * View model for one entry in a recent-files list. It holds a full path, builds a shortened
 * display name, and exposes a command that opens the file. The display name keeps the upper-cased
 * root and the file name without its extension, then adds parent folders from nearest to farthest
 * while they fit within 50 characters. Folders that do not fit are replaced by "...\". Opening a
 * path that no longer exists asks whether to remove it from the recent-files service instead of
 * opening it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.IO;           // Path
using Ninject;
namespace BRASAREX.WelmeRen.Common
{
    public class RecentFileVM: ViewModelBase
    {
        /// <summary>
        /// The length budget for the short name. The four characters of ThreeDotsStr are set aside
        /// from it whenever folders are added.
        /// </summary>
        public const int FileShortNameMaxLength = 50;
        public const string ThreeDotsStr = @"...\";
        readonly string _fileName;

        /// <summary>
        /// A null path is rejected here, so _fileName is never null after construction.
        /// </summary>
        public RecentFileVM(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            _fileName = fileName;
        }

        public string FileName => _fileName;

        /// <summary>
        /// Recomputed on each read, because the shortened form is not cached.
        /// </summary>
        public string FileShortName => ShortFileName(_fileName);

        string ShortFileName(string fullFileName)
        {
            if (fullFileName == null)
            {
                throw new ArgumentNullException(nameof(fullFileName));
            }

            string rootDir = Path.GetPathRoot(fullFileName) ?? "";
            string fileName = Path.GetFileNameWithoutExtension(fullFileName) ?? "";
            string relativePath = Path.GetFullPath(fullFileName);

            // If the root and the bare file name alone already reach 50 characters, no folders are
            // tried and the result is root + "...\" + name.
            if (rootDir.Length + fileName.Length < FileShortNameMaxLength)
            {
                // Removes the root and the full file name with extension, which leaves only the
                // folder chain. For example, C:\Projects\Water\plan.xml leaves Projects\Water\.
                relativePath = relativePath.Replace(rootDir, "").Replace(Path.GetFileName(fullFileName) ?? "", "");
                // Upper-casing happens after the Replace above, so the root still matches the
                // original text of the path. The upper-cased form is used only in the returned
                // string.
                rootDir = rootDir.ToUpper();

                string[] dirsFromRootToFile = relativePath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                string shortFileName = fileName;
                // Walks the folders from the one nearest the file outward, prepending each while
                // root + folder + "\" + name stays within 46 characters. For
                // C:\Projects\Water\plan.xml the result is C:\Projects\Water\plan, with the
                // extension dropped.
                for (int i = dirsFromRootToFile.Length - 1; i >= 0; i--)
                {
                    // When the next folder would exceed the budget, it and every folder above it
                    // are replaced by "...\" between the root and the part built so far.
                    if (dirsFromRootToFile[i].Length + @"\".Length + shortFileName.Length + rootDir.Length > 
                        FileShortNameMaxLength - ThreeDotsStr.Length)
                    {
                        return rootDir + ThreeDotsStr + shortFileName;
                    }
                    shortFileName = dirsFromRootToFile[i] + @"\" + shortFileName;
                }

                return rootDir + shortFileName;
            }

            return rootDir + ThreeDotsStr + fileName;
        }

        RelayCommand _openCommand;
        public ICommand OpenCommand
        {
            get
            {
                // The command is created on first access and then reused. Its argument is ignored.
                return _openCommand ?? (_openCommand = new RelayCommand((args) => Open()));
            }
        }

        void Open()
        {
            // A missing file is never opened. The user is asked, in the current UI language,
            // whether to remove it from the list, and the method returns either way.
            if (!File.Exists(_fileName))
            {
                string message;
                if (IoC.LanguageIsEnglish)
                    message = "The file was not found. Delete it from the recent documents?";
                else
                    message = "Файл не найден. Удалить его из списка последних документов?";

                if (IoC.MessageBox.ShowAskMessage(message, false) == MessageBoxResult.Yes)
                    IoC.Default.Get<IRecentFilesService>().UnregisterRecentFile(_fileName);

                return;
            }

            // The shell opens the file only after the existence check has passed.
            IoC.Shell.OpenSchemaFromFile(_fileName);
        }
    }
}
