/*
 * Coordinates the application with a separate installer executable through two channels. One is a
 * text exchange file in an Installer subfolder, which either side can write and the other read.
 * The other is a named shared-memory block that is filled before launch. StartInstallerProcess
 * checks by process name that no installer is running, fills the shared memory, optionally
 * recopies the installer files into the subfolder, and then starts the installer. The
 * shared-memory service lives in IoC.InstallerSharedMemoryService and is only created when that
 * property is null, so StopCurrentInstallerProcess clears it to let a later launch fill a fresh
 * block. CheckUpdateInformation reads the exchange file back and stores the last package date and
 * type in user settings.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using BRASAREX.WelmeRen.Common;
using NLog;

namespace BRASAREX
{
	public class InstallerService
	{
		/// <summary>
		/// Computed on the first read of CurrentInstallerDirectory and kept for the rest of the
		/// run; nothing in this class resets it, so a later change of the application directory is
		/// not picked up.
		/// </summary>
		private static string _currentInstallerDirectory;
		private static string _fileInformationToInstaller;
		private static bool? _finishInstaller;
		/// <summary>
		/// Read only by FillMemoryMappedFileForInstaller; when true, DateTime.MinValue is sent
		/// instead of the stored last install date.
		/// </summary>
		public static bool UseMinLastDate { get; set; } //Использовать ли минимальную дату последней установки

		/// <summary>
		/// Текущая директория к Installer
		/// </summary>
		public static string CurrentInstallerDirectory
		{
			get
			{
				// If IoC.CurrentApplicationDirectory is null or empty, the concatenation yields
				// just "\Installer". That case is logged as an error, but the value is still
				// cached and returned.
				if (string.IsNullOrEmpty(_currentInstallerDirectory))
				{
					_currentInstallerDirectory = IoC.CurrentApplicationDirectory + "\\Installer";
					if (string.IsNullOrEmpty(_currentInstallerDirectory) || _currentInstallerDirectory.Equals("\\Installer", StringComparison.InvariantCultureIgnoreCase))
					{
						LogManager.GetCurrentClassLogger().Error("Не удалось получить текущую директорию установщика InstallerUpdateRallatec.exe");
					}
				}

				return _currentInstallerDirectory;
			}
		}
		/// <summary>
		/// Полный путь к файлу "updateInfo.txt", для взаимοодействия с установщиком
		/// </summary>
		public static string FileInformationToInstaller
		{
			get
			{
				if (string.IsNullOrEmpty(_fileInformationToInstaller))
				{
					// Example: an application directory of C:\App gives C:\App\Installer followed
					// by a backslash and the exchange file name from IoC.
					_fileInformationToInstaller = CurrentInstallerDirectory + "\\" + IoC.FileInformationToInstaller;
					if (string.IsNullOrEmpty(_fileInformationToInstaller) || _fileInformationToInstaller.Equals(IoC.FileInformationToInstaller, StringComparison.InvariantCultureIgnoreCase))
					{
						LogManager.GetCurrentClassLogger().Error("Не удалось определить полный путь к файлe для обмена инф. с установщиком updateInfo.txt");
					}
				}

				return _fileInformationToInstaller;
			}
		}

		/// <summary>
		/// Завершить работу установщика
		/// </summary>
		/// <exception cref="System.Exception"></exception>
		public static void StopCurrentInstallerProcess()
		{
			// The folder is created first so that opening the writer below does not fail on a
			// missing directory.
			if (!Directory.Exists(CurrentInstallerDirectory))
				Directory.CreateDirectory(CurrentInstallerDirectory);

			// The old file is deleted first, so the append-mode writer leaves only the exit
			// command in the file.
			if (File.Exists(FileInformationToInstaller))
				File.Delete(FileInformationToInstaller);
			LogManager.GetCurrentClassLogger().Info($"Запись команды завершения работы инсталлера, для скачивания другой версии rallatec. Файл:" + FileInformationToInstaller);
			using (StreamWriter writer = new StreamWriter(FileInformationToInstaller, true))
			{
				writer.Write("InstallerUpdateRallatec: Exit");
			}
			// Dropping the reference lets the next FillMemoryMappedFileForInstaller create and
			// fill a new shared-memory block instead of logging that one already exists.
			IoC.InstallerSharedMemoryService = null;
		}

		/// <summary>
		/// Проверить файл обмена информации с установщиком, для дат и флагов
		/// </summary>
		public static void CheckUpdateInformation()
		{
			//Пробежаться по файлу для взаимодействия с установщиком, он сюда поступит, в случае если мы вводим в эксплуатацию/переходим на новую версию
			if (!Directory.Exists(CurrentInstallerDirectory) || !File.Exists(FileInformationToInstaller))
				return;

			// Both values stay null unless a matching entry parses, and only non-null values are
			// written to settings.
			DateTime? packageDate = null;
			int? packageTypeCode = null;
			var text = File.ReadAllText(FileInformationToInstaller);

			if (!string.IsNullOrEmpty(text))
			{
				// Entries are split by '|', and each entry is a name and a value split by ';', for
				// example "LastInstallPackageType;2". Entries without exactly two parts are
				// ignored, names match regardless of case, and a later valid entry for the same
				// name overwrites an earlier one.
				var paramStrings = text.Split('|');
				foreach (var parameterString in paramStrings)
				{
					var parameter = parameterString.Split(';')
													.ToList();

					if (parameter.Count != 2) continue;

					// The value is parsed with the current culture and the "dd.MM.yyyy hh:mm:ss"
					// pattern; a value that does not parse leaves packageDate unchanged.
					if (parameter[0].Equals("LastInstallPackageDate", StringComparison.InvariantCultureIgnoreCase) &&
						DateTime.TryParseExact(parameter[1], "dd.MM.yyyy hh:mm:ss", CultureInfo.CurrentCulture, DateTimeStyles.None, out var value))
					{
						packageDate = value;
					}

					if (parameter[0].Equals("LastInstallPackageType", StringComparison.InvariantCultureIgnoreCase) &&
						int.TryParse(parameter[1], out var valueInt))
					{
						packageTypeCode = valueInt;
					}
				}
			}

			// The settings are saved only when at least one value was found, so an exchange file
			// with no recognised entries leaves them untouched.
			ErrorHandler.TrySaveSettings(
				() =>
				{
					var settings = Properties.Settings.Default;

					if (packageDate != null)
						settings.LastInstallPackageDate = (DateTime)packageDate;

					if (packageTypeCode != null)
						settings.LastInstallPackageType = (int)packageTypeCode;

					if (packageDate != null || packageTypeCode != null)
						settings.Save();
				});
		}

		/// <summary>
		/// Запустить процесс установщика
		/// </summary>
		/// <exception cref="System.Exception"></exception>
		public static void StartInstallerProcess(bool rewriteInstallerDirectory = true)
		{
			try
			{
				LogManager.GetCurrentClassLogger().Info("Запуск установщика.");
				var installerPath = CurrentInstallerDirectory + "\\" + IoC.InstallerFileName;
				// The process name is the file name before its only dot, so "Setup.exe" gives
				// "Setup". A name with no dot, or with several dots, gives an empty string, and
				// that blocks the launch below.
				var processInstallerName = IoC.InstallerFileName.Split('.').Length == 2 ? IoC.InstallerFileName.Split('.')[0] : string.Empty;
				LogManager.GetCurrentClassLogger().Info("processInstallerName: " + processInstallerName);

				// Exact, case-sensitive comparison against every running process; any match counts
				// as an installer already running.
				var installerAlreadyStarted = Process.GetProcesses().Any(process => process.ProcessName.Equals(processInstallerName));
				LogManager.GetCurrentClassLogger().Info($"processInstallerName существует: {installerAlreadyStarted}");

				if (!string.IsNullOrEmpty(processInstallerName) && !installerAlreadyStarted)
				{
					//Добавляем нужные записи для запуска установщика с параметрами в AppData
					FillMemoryMappedFileForInstaller();

					LogManager.GetCurrentClassLogger().Info("Перезапись файлов директории " + $"установщика: {rewriteInstallerDirectory}");
					if (rewriteInstallerDirectory)
						TransferInstallerFiles();

					if (File.Exists(installerPath))
					{
						//Запускаем установщик в отдельном процессе
						LogManager.GetCurrentClassLogger().Info($"Запуск процесса установщика: {installerPath}");
						// Shell execute starts the installer as its own process; this method does
						// not wait for it to finish.
						Process.Start(new ProcessStartInfo(installerPath) { UseShellExecute = true });
					}
					else
						LogManager.GetCurrentClassLogger().Error($"Отсутствует файл установщик {installerPath}. Возможно произошла ошибка при переносе файла.");
				}
				else
					LogManager.GetCurrentClassLogger().Error("Не удалось запустить установщик, т.к. предыдущий процесс InstallerUpdateRallatec ещё запущен.");

				// This message is logged on every path that did not throw, including the ones
				// where no process was started.
				LogManager.GetCurrentClassLogger().Info("Установщик запущен.");
			}
			catch (Exception ex)
			{
				LogManager.GetCurrentClassLogger().Error($"{ex.Message}");
				// Callers receive a new Exception with the same message; the original exception
				// type and stack trace are not carried over.
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// Перенести файлы установщика в отдельную директорию
		/// </summary>
		private static void TransferInstallerFiles()
		{
			LogManager.GetCurrentClassLogger().Info("Перенос файлов установщика в отдельную директорию");
			// When the shared-memory block was not created, only an error is logged and no files
			// in the installer folder change.
			if (IoC.InstallerSharedMemoryService.IsCreated)
			{
				var installedInstallerFullPath = IoC.CurrentApplicationDirectory + "\\" + IoC.InstallerFileName;
				LogManager.GetCurrentClassLogger().Info("Директория установщика: " + CurrentInstallerDirectory);
				LogManager.GetCurrentClassLogger().Info("Полный путь к файлу установщика: " + installedInstallerFullPath);

				if (Directory.Exists(CurrentInstallerDirectory))
				{
					try
					{
						LogManager.GetCurrentClassLogger().Info("Удаляем директорию с установщиком");
						// The whole folder is removed, including any exchange file in it. A
						// failure here is only logged, and copying still proceeds if the source
						// installer exists.
						Directory.Delete(CurrentInstallerDirectory, true);
					}
					catch (Exception e)
					{
						LogManager.GetCurrentClassLogger().Error($"{e.Message}");
					}
				}

				if (File.Exists(installedInstallerFullPath))
				{
					Thread.Sleep(1000);
					//Пересоздаем директорию для установщика (уже удалили, если она есть)
					if (!Directory.Exists(CurrentInstallerDirectory))
						Directory.CreateDirectory(CurrentInstallerDirectory);

					//Copy установшик (не фоновый)
					CopyFileToInstallerFolder(IoC.InstallerFileName);
					// Besides the executable, its .config and the listed logging, JSON and zip
					// files are copied next to it in the subfolder.
					CopyFileToInstallerFolder(IoC.InstallerFileName + ".config");
					CopyFileToInstallerFolder("NLog.config");
					CopyFileToInstallerFolder("NLog.dll");
					CopyFileToInstallerFolder("Newtonsoft.Json.xml");
					CopyFileToInstallerFolder("Newtonsoft.Json.dll");
					CopyFileToInstallerFolder("DotNetZip.dll");
					CopyFileToInstallerFolder("DotNetZip.xml");
				}
				else
					LogManager.GetCurrentClassLogger().Error("В директории проекта " + IoC.CurrentApplicationDirectory + $", отсутствует файл установщика ${installedInstallerFullPath}");
			}
			else
				LogManager.GetCurrentClassLogger().Error("Произошла ошибка при создании файла виртуальной памяти");

			LogManager.GetCurrentClassLogger().Info("Перенос файлов установщика в отдельную директорию - завершён.");
		}

		/// <summary>
		/// Скопировать файл в директорию установщика
		/// </summary>
		/// <param name="fileName"></param>
		private static void CopyFileToInstallerFolder(string fileName)
		{
			// Copies from the application directory into the installer folder, overwriting an
			// existing copy; a missing source file is skipped without logging.
			var fileInstallerPath = CurrentInstallerDirectory + "\\" + fileName;
			var fileFullPath = IoC.CurrentApplicationDirectory + "\\" + fileName;

			if (File.Exists(fileFullPath))
			{
				LogManager.GetCurrentClassLogger().Info($"Копирование файла из ${fileFullPath} в ${fileInstallerPath}");
				File.Copy(fileFullPath, fileInstallerPath, true);
			}
		}

		/// <summary>
		/// Создать и заполнить Memory Mapped File, для new Installer
		/// </summary>
		/// <exception cref="Exception"></exception>
		private static void FillMemoryMappedFileForInstaller()
		{
			LogManager.GetCurrentClassLogger().Info("Создать и заполнить Memory Mapped File, для передачи в установщик");
			// Settings, key parts and the licence string are requested before the null check, so
			// they are fetched even when the block already exists.
			var settings = UpdatingService.Default.GetSettings();
			var encryptionkeys = ActivationService.Default.GetEncryptionKeys();
			var licenseKeyStr = UpdatingService.Default.LicenseKeyStr();

			// Only a null service leads to creating and filling the block; otherwise nothing is
			// written and the existing block is kept as is.
			if (IoC.InstallerSharedMemoryService == null)
			{
				IoC.InstallerSharedMemoryService = new SharedMemoryService("InstallerUpdateRallatec");
				IoC.InstallerSharedMemoryService.AppendToMappedFile("CreatedFromDirectory", CurrentInstallerDirectory);


				var allowedInstallPackageType = ShellOptions.Default.AllowedInstallPackageType;
				// A stored type of -1 is sent as 0 and also sets IoC.NeedDownloadUpdate, so the
				// ForcedUpdate entry below becomes "True".
				if (allowedInstallPackageType == -1)
				{
					allowedInstallPackageType = 0;
					IoC.NeedDownloadUpdate = true;
				}

				IoC.InstallerSharedMemoryService.AppendToMappedFile("InstallPackageType", allowedInstallPackageType.ToString());
				IoC.InstallerSharedMemoryService.AppendToMappedFile("ForcedUpdate", IoC.NeedDownloadUpdate.ToString());
				IoC.InstallerSharedMemoryService.AppendToMappedFile("CheckForUpdates", ShellOptions.Default.CheckForUpdates.ToString());

				//Отправляем в память дату последней установки
				string dateLastInstallStr;

				// The stored date string from the update settings is used, unless those settings
				// are null or UseMinLastDate is set; in either of those cases DateTime.MinValue is
				// formatted with the same pattern used for parsing.
				if (settings != null && !UseMinLastDate)
					dateLastInstallStr = settings.FirstOrDefault(item => item.Item1.Equals("LastInstallPackageDate")).Item2;
				else
				{
					//Устанавливаем минимальную дату для установки
					var dateTime = DateTime.MinValue;
					dateLastInstallStr = dateTime.ToString("dd.MM.yyyy hh:mm:ss");
				}

				IoC.InstallerSharedMemoryService.AppendToMappedFile("LastInstallPackageDate", dateLastInstallStr);
				LogManager.GetCurrentClassLogger().Info("LastInstallPackageDate: " + dateLastInstallStr);

				//Отправляем части ключа шифрования (для связи с сервером обновления)
				if (encryptionkeys.Count == 6)
				{
					IoC.InstallerSharedMemoryService.AppendToMappedFile("MessageEncryptionKeyPart1", encryptionkeys[0]);
					IoC.InstallerSharedMemoryService.AppendToMappedFile("MessageEncryptionKeyPart2", encryptionkeys[1]);
					IoC.InstallerSharedMemoryService.AppendToMappedFile("MessageEncryptionKeyPart3", encryptionkeys[2]);
					IoC.InstallerSharedMemoryService.AppendToMappedFile("MessageEncryptionKeyPart4", encryptionkeys[3]);
					IoC.InstallerSharedMemoryService.AppendToMappedFile("MessageEncryptionKeyPart5", encryptionkeys[4]);
					IoC.InstallerSharedMemoryService.AppendToMappedFile("MessageEncryptionKeyPart6", encryptionkeys[5]);
				}
				else
				{
					//Все части ключа шифрования (для связи с сервером) не найдены
					LogManager.GetCurrentClassLogger().Error("Не удалось получить части ключа шифрования, для получения обновления");
					return;
				}
				// A missing licence string is only logged; the process entries are still appended
				// after it.
				if (!string.IsNullOrEmpty(licenseKeyStr))
				{
					//Отправляем ключ активации
					IoC.InstallerSharedMemoryService.AppendToMappedFile("LicenseKeyStr", licenseKeyStr);
					LogManager.GetCurrentClassLogger().Info("LicenseKeyStr передан в установщик");
				}
				else
				{
					LogManager.GetCurrentClassLogger().Error("Не удалось получить лицензионный ключ, для получения обновления");
				}

				//Отправляем данные текущего процесса
				var currentProcess = Process.GetCurrentProcess();
				// The current process id and name are the last entries written to the block.
				IoC.InstallerSharedMemoryService.AppendToMappedFile("RallatecProcessId", currentProcess.Id.ToString());
				IoC.InstallerSharedMemoryService.AppendToMappedFile("RallatecProcessName", currentProcess.ProcessName);

				LogManager.GetCurrentClassLogger().Info("RallatecProcessId: " + currentProcess.Id.ToString());
				LogManager.GetCurrentClassLogger().Info("RallatecProcessName: " + currentProcess.ProcessName);
				LogManager.GetCurrentClassLogger().Info("Memory Mapped File создан.");
			}
			else
				LogManager.GetCurrentClassLogger().Error("Memory Mapped File уже существует");
		}
	}
}
