/*
 * Exports the schema to CSV. ExportFromCsvForm collects the export settings, and a save dialog
 * then asks for the target file. ExportSchemaToCsvTask is awaited with the form's Data, and the
 * outcome is reported through IoC.Notification. Cancelling the settings form skips the export but
 * still reaches base.Execute, while cancelling the save dialog returns before it.
 */
#region

using System;
using System.Security;
using BRASAREX.CadIntegration.UI.Export.Csv;

using BRASAREX.WelmeRen.Common;

using Microsoft.Win32;
using System.IO;

#endregion

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Команда экспорта модели-схемы в CSV.
    /// </summary>
    internal sealed class ExportToCsvShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("2b76405d-5b1b-44ac-a352-7a1f9132f949");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Export the schema to an CSV file" : "Экспортировать схему в CSV файл";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        /// <summary>
        /// As an async void method, it returns to its caller at the first await; the rest,
        /// including base.Execute, runs after the export finishes.
        /// </summary>
        public override async void Execute(object args)
        {
            var settingsCsvWindow = new ExportFromCsvForm();

            var dialogResult = settingsCsvWindow.ShowDialog();
            if (dialogResult == true)
            {
                var filter = IoC.LanguageIsEnglish ? "CSV files|*.csv" : "CSV файлы|*.csv";
                var dialog = new SaveFileDialog
                {
                    Filter = filter,
                    FilterIndex = 0
                };
                if (dialog.ShowDialog() != true)
                {
                    return;
                }

                var exportToCsvTask = new ExportSchemaToCsvTask(dialog.FileName);
                try
                {
                    // NotifySuccessResult runs only if ExportAsync finishes without throwing.
                    await exportToCsvTask.ExportAsync(settingsCsvWindow.Data);
                    NotifySuccessResult();
                }
                catch (Exception exception)
                {
                    string notifyTitle = IoC.LanguageIsEnglish ? "Export error to CSV" : "Ошибка экспорта в CSV";
                    string notifyMessage;
                    // Security, access and I/O failures become a notification, and the method then
                    // goes on to base.Execute; any other exception is rethrown with throw, which
                    // keeps its stack trace.
                    if (exception is SecurityException)
                    {
                        notifyMessage = IoC.LanguageIsEnglish ? "Insufficient permissions to write a file in this directory." : "Недостаточно прав для работы с файлами в данном каталоге.";
                    } else if (exception is UnauthorizedAccessException || exception is IOException) {
                        notifyMessage = IoC.LanguageIsEnglish ? "Error reading / writing to file." : "Ошибка чтения/записи в файл.";
                    }
                    else
                    {
                        throw;
                    }

                    IoC.Notification.Notify(notifyTitle, notifyMessage);
                }
            }

            base.Execute(args);
        }

        private static void NotifySuccessResult()
        {
            var notifyTitle = IoC.LanguageIsEnglish ? "Export to CSV" : "Экспорт в CSV";
            var notifyMessage = IoC.LanguageIsEnglish ? "Export to CSV has been completed." : "Экспорт в CSV успешно завершен.";
            IoC.Notification.Notify(notifyTitle, notifyMessage);
        }
    }
}
