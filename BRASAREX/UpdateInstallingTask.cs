/*
 * Hands a downloaded update file to a separate updater executable in the program folder. Install
 * first probes whether that folder is writable by renaming the updater and renaming it back; if
 * the probe fails, the updater is started with the runas verb to request elevation. The downloaded
 * file path, and the file the application was opened with if there is one, are passed to it as
 * quoted arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	internal class UpdateInstallingTask
	{
		public const string UpdateInstallerPath = "\\UpdateInstaller.exe";

		public string DownloadedFileName { get; private set; }

		private static string ProgramFolderPath()
		{
			// This is the folder of the running assembly with no trailing separator, which is why
			// UpdateInstallerPath starts with a backslash.
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		public UpdateInstallingTask(string downloadedFileName)
		{
			if (downloadedFileName == null) throw new ArgumentNullException("downloadedFileName");
			DownloadedFileName = downloadedFileName;
		}
		public bool Install()
		{
			// A folder that cannot be changed under the current rights leads to an elevated
			// launch.
			return RunExternalInstallUpdater(!TryToAccessFolderContentUsingCurrentPriviliges());
		}

		private bool TryToAccessFolderContentUsingCurrentPriviliges()
		{
			var folderIsAccessible = false;
			try
			{
				var oldFile = ProgramFolderPath() + UpdateInstallerPath;
				var tempFile = ProgramFolderPath() + "\\UpdateInstaller2.exe";
				// Renaming there and back tests write access without leaving a lasting change. If
				// the second move fails, the updater stays under the temporary name and the result
				// is false.
				File.Move(oldFile, tempFile);
				File.Move(tempFile, oldFile);
				folderIsAccessible = true;
			}
			catch (IOException)
			{
			}
			catch (ArgumentException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (NotSupportedException)
			{
			}

			// Only the four caught exception types count as inaccessible; any other exception
			// propagates out of Install.
			return folderIsAccessible;
		}

		public static bool InstallerExists()
		{
			return File.Exists(ProgramFolderPath() + UpdateInstallerPath); //Файл установщик существует
		}

		/// <summary>
		/// Запускает файл установщика (UpdateInstaller)
		/// </summary>
		/// <param name="runAsAdministrator">Если false, то процесс запускается без прав адмнистратора</param>
		/// <returns>Если передан параметр "Исполнять как администратор", а компьютер пользователя не поддерживает
		/// данную функцию, то возвращает false, если удалось запустить процесс, то возвращает true.</returns>
		private bool RunExternalInstallUpdater(bool runAsAdministrator)
		{
			try
			{
				var psi = new ProcessStartInfo();
				psi.FileName = ProgramFolderPath() + UpdateInstallerPath;
				psi.UseShellExecute = true;
				if (runAsAdministrator)
					psi.Verb = "runas";
				// The quotes keep paths containing spaces as single arguments; for example,
				// C:\Temp\a.tmp plus an opened D:\s.sch gives "C:\Temp\a.tmp" "D:\s.sch".
				psi.Arguments = $"\"{DownloadedFileName}\"";
				if (!string.IsNullOrEmpty(App.Default.InitialFileName))
					psi.Arguments += $" \"{App.Default.InitialFileName}\"";
				Process.Start(psi);
				return true;
			}
			catch (Win32Exception)
			{
				var message = IoC.LanguageIsEnglish ? "The update installation was cancelled because there was an error when trying to run the update installer."
							: "Установка обновления была прервана, потому что не удалось запустить установщик обновлений.";
				IoC.MessageBox.ShowError(message);
				return false;
			}
		}
	}
}
