/*
 * Replaces the program installed in the executable's own folder with the contents of a downloaded
 * zip, working on a background thread. InstallUpdate checks that the archive exists and repeats a
 * message box until no copy of the main program from this folder is running. It then backs up the
 * folder into a subfolder, clears the folder except the config file and that backup, extracts the
 * archive over it, deletes the archive and launches the main program with the document path. The
 * outcome is reported through afterAction as true or false, and for the caught exception types
 * ErrorMessage is set first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using Ionic.Zip;
using NLog;

namespace UpdateInstallerEx
{
    internal class UpdateInstallerTask
    {
        /// <summary>
        /// Plain concatenation, so localPath must start with a backslash or be empty to mean the
        /// folder itself; for example C:\App plus \Old version gives C:\App\Old version.
        /// </summary>
        private string GlobalPath(string localPath)
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + localPath;
        }

        /// <summary>
        /// Recursive: each folder's files are deleted before the folder itself. Without deleteAll,
        /// any file ending with the config name and any subfolder ending with the backup folder
        /// name are kept at every depth. Access-denied errors are swallowed so one locked item does
        /// not stop the pass. Directory.Delete on a folder still holding a kept file throws
        /// IOException, which propagates to InstallUpdate's handler.
        /// </summary>
        private void DeleteFolderContent(string folderPath, bool deleteAll = false)
        {
            LogManager.GetCurrentClassLogger().Info($"Удаляем файлы");

            foreach (string file in Directory.GetFiles(folderPath, "*.*", SearchOption.TopDirectoryOnly))
            {
                if (deleteAll || !file.EndsWith(ConfigFilePath))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (UnauthorizedAccessException) { }
                }
            }

            LogManager.GetCurrentClassLogger().Info($"Удаляем папки");

            foreach (string subFolder in Directory.GetDirectories(folderPath, "*.*", SearchOption.TopDirectoryOnly))
            {
                if (deleteAll || !subFolder.EndsWith(OldVersionFolderPath))
                {
                    DeleteFolderContent(subFolder, deleteAll);
                    try
                    {
                        Directory.Delete(subFolder);
                    }
                    catch (UnauthorizedAccessException) { }
                }
            }
        }

        /// <summary>
        /// Recreates every subdirectory first so File.Copy has target folders, then copies each
        /// file with overwrite. Paths are mapped by replacing the source prefix with the backup
        /// folder path. Files named like the updater executable are skipped.
        /// </summary>
        private void CopyFolderContentToTempLocation(string folderPath)
        {
            var folderPathTemp = GlobalPath(OldVersionFolderPath);
            if (!Directory.Exists(folderPathTemp))
            {
                Directory.CreateDirectory(folderPathTemp);
            }

            LogManager.GetCurrentClassLogger().Info($"Копируем папки");

            foreach (string dirPath in Directory.GetDirectories(folderPath, "*", SearchOption.AllDirectories))
            {
                Directory.CreateDirectory(dirPath.Replace(folderPath, folderPathTemp));
            }

            LogManager.GetCurrentClassLogger().Info($"Копируем файлы");

            foreach (string newPath in Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories))
            {
                string newPathTemp = newPath.Replace(folderPath, folderPathTemp);

                if (!newPath.EndsWith(UpdateInstallerFileName))
                {
                    File.Copy(newPath, newPathTemp, true);
                }
            }
        }

        /// <summary>
        /// Both paths are made absolute and the entry must start with the base plus a trailing
        /// separator. For base C:\App, the entry ..\x.dll resolves to C:\x.dll and is rejected,
        /// while sub\x.dll gives C:\App\sub\x.dll and passes. The added separator stops C:\AppOther
        /// from matching.
        /// </summary>
        private static bool IsInsideFolder(string folderPath, string entryName)
        {
            var basePath = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Entries that resolve outside the folder are logged and skipped. A write refusal on one
        /// entry is logged and extraction continues with the next, so the install can still report
        /// success with that entry unwritten.
        /// </summary>
        private void UnzipFilesToLocalDirectory(string zipToUnpack)
        {
            using (var zip = ZipFile.Read(zipToUnpack))
            {
                foreach (var ze in zip)
                {
                    if (!IsInsideFolder(GlobalPath(""), ze.FileName))
                    {
                        LogManager.GetCurrentClassLogger().Error($"Файл {ze.FileName} находится вне рабочей папки и не будет распакован");
                        continue;
                    }

                    try
                    {
                        ze.Extract(GlobalPath(""), ExtractExistingFileAction.OverwriteSilently);
                    }
                    catch (System.UnauthorizedAccessException)
                    {
                        LogManager.GetCurrentClassLogger().Error($"Какие-то файлы не получилось перезаписать");
                    }
                }
            }
        }

        public string DownloadedFileName { get; set; }
        public string DocumentToOpenPath { get; set; }

        private Thread _installThread;
        // The main program as BRASAREX.csproj builds it: BRASAREX.exe, its App.config copied as BRASAREX.dll.config.
        private const string MainProgramName = "BRASAREX";
        private const string MainProgramPath = @"\BRASAREX.exe";
        /// <summary>
        /// These are compared with EndsWith against full paths, so the leading backslash makes only
        /// an item with exactly this name match.
        /// </summary>
        private const string ConfigFilePath = @"\BRASAREX.dll.config";
        private const string OldVersionFolderPath = @"\Old version";
        private const string UpdateInstallerFileName = "UpdateInstaller.exe";

        private bool CheckIfMainProgramIsRunning()
        {
            // Matching on the main module path as well as the process name means copies installed
            // in other folders do not block the update. Reading another process's modules can
            // throw Win32Exception, which the handler below turns into a failure report.
            return Process.GetProcessesByName(MainProgramName).Any(p => p.Modules[0].FileName.Contains(GlobalPath("")));
        }

        public void InstallUpdate(Action<bool> afterAction)
        {
            LogManager.GetCurrentClassLogger().Info($"Установить обновление");

            // The whole sequence runs on its own thread so the caller's UI stays responsive, and
            // afterAction is invoked from that thread.
            _installThread = new Thread(() =>
            {
                LogManager.GetCurrentClassLogger().Info($"Установить обновление Thread");

                try
                {
                    LogManager.GetCurrentClassLogger().Info($"Если файл с обновлением не существует");

                    // A relative DownloadedFileName resolves against the current directory, not
                    // the executable's folder.
                    if (!File.Exists(DownloadedFileName))
                    {
                        ErrorMessage = $"Cannot find the update file ({DownloadedFileName})";
                        LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                        afterAction?.Invoke(false);
                        return;
                    }

                    // Keeps asking until no matching process remains. Cancel returns before any
                    // file is touched and without invoking afterAction.
                    while (CheckIfMainProgramIsRunning())
                    {
                        const string message = "There is another copy of " + MainProgramName +
                                               " running. If you want to continue the installation, " +
                                               "please close that copy and then click OK.";
                        LogManager.GetCurrentClassLogger().Error(message);
                        if (System.Windows.MessageBox.Show(message, "RallaTec Update", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK) != System.Windows.MessageBoxResult.OK)
                            return;
                    }

                    //Папка для старой версии программы
                    var folderPathTemp = GlobalPath(OldVersionFolderPath);

                    LogManager.GetCurrentClassLogger().Info($"Директория со старой версией программы {folderPathTemp}");

                    //Удаляем эту папку, если она существует
                    if (Directory.Exists(folderPathTemp))
                    {
                        // The old backup is emptied with deleteAll so the config file and nested
                        // folders go too, because the non-recursive Directory.Delete needs an
                        // empty folder.
                        DeleteFolderContent(folderPathTemp, true);
                        Directory.Delete(folderPathTemp);
                    }

                    //Копируем в эту папку текущую рабочую версию программы
                    CopyFolderContentToTempLocation(GlobalPath(""));

                    //Удаляем из рабочей папки все файлы, кроме конфигурационного, и кроме файлов и папок внутри "Old version"
                    DeleteFolderContent(GlobalPath(""));

                    //Разархивируем архив с новой версией программы в рабочую папку
                    UnzipFilesToLocalDirectory(DownloadedFileName);

                    //Удаляем архив
                    File.Delete(DownloadedFileName);

                    // Quoting keeps a path with spaces as one argument. An empty path becomes a
                    // bare pair of quotes.
                    if (!DocumentToOpenPath.StartsWith("\""))
                        DocumentToOpenPath = "\"" + DocumentToOpenPath + "\"";

                    //Запускаем программу
                    Process.Start(GlobalPath(MainProgramPath), $"{DocumentToOpenPath}");

                    // Success is reported once the process has been started, not when the program
                    // has finished loading.
                    afterAction?.Invoke(true);
                }
                catch (ArgumentException ae)
                {
                    // Each handler stores the message for the window to show, logs it and reports
                    // false. Exception types not listed here are not caught on this thread.
                    ErrorMessage = ae.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
                catch (IOException ioe)
                {
                    ErrorMessage = ioe.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
                catch (SecurityException se)
                {
                    ErrorMessage = se.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
                catch (NotSupportedException nse)
                {
                    ErrorMessage = nse.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
                catch (ZipException ze)
                {
                    ErrorMessage = ze.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
                catch (System.UnauthorizedAccessException unacc)
                {
                    ErrorMessage = unacc.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
                catch (System.ComponentModel.Win32Exception win32E)
                {
                    ErrorMessage = win32E.Message;
                    LogManager.GetCurrentClassLogger().Error(ErrorMessage);
                    afterAction?.Invoke(false);
                }
            });
            _installThread.Start();
        }

        /// <summary>
        /// Written on the install thread before afterAction(false) and read by the caller
        /// afterwards. It is null when no handled error occurred.
        /// </summary>
        public string ErrorMessage { get; private set; }
    }
}
