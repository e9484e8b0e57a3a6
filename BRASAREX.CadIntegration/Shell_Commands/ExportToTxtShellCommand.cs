/*
 * Adds a shell command that exports the schema to a TXT file. Execute first shows an options form,
 * then a save dialog, and hands the chosen path and the form's Data to an ExportSchemaToTxtTask.
 * The outcome is reported through IoC.Notification, with text picked by IoC.LanguageIsEnglish.
 */
using BRASAREX.CadIntegration;
using BRASAREX.CadIntegration.UI.Export.Txt;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System;
using System.IO;
using System.Security;
using System.Threading;

namespace BRASAREX.CadIntegration.Shell_Commands
{
    internal sealed class ExportToTxtShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Id returns this constant, so the command keeps the same identity on every run.
        /// </summary>
        public static readonly Guid IdValue = new Guid("8b3dfb5a-ae43-4fe4-8ba1-6610e560fb1a");

        public override Guid Id => IdValue;

        /// <summary>
        /// Expression-bodied, so the language check is made again each time the name is read.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Export the schema to an TXT file"
            : "Экспортировать схему в TXT файл";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// This is async void, so an exception rethrown below escapes to the dispatcher.
        /// Base.Execute runs when the options form is declined, but not when the file dialog is
        /// cancelled.
        /// </summary>
        public override async void Execute(object args)
        {
            var exportForm = new ExportToTxtForm();

            // Only an explicit true result starts the export. False or null skips straight to
            // base.Execute.
            if (exportForm.ShowDialog() == true)
            {
                var filter = IoC.LanguageIsEnglish ? "TXT files|*.txt" : "TXT файлы|*.txt";
                var saveFileDialog = new SaveFileDialog() { Filter = filter, FilterIndex = 0 };
                if (saveFileDialog.ShowDialog() != true)
                {
                    return;
                }

                // The task is built only once a file path has been chosen.
                var task = new ExportSchemaToTxtTask(saveFileDialog.FileName);
                try
                {
                    // The options chosen in the form are passed to the export.
                    await task.ExportAsync(exportForm.Data, CancellationToken.None);
                    // Reached only after the awaited export completes without throwing.
                    NotifySuccessResult();
                }
                catch (Exception ex)
                {
                    var ntfyTitle = IoC.LanguageIsEnglish ? "Export error to TXT" : "Ошибка экспорта в TXT";

                    string ntfyText;
                    // Only SecurityException, UnauthorizedAccessException and IOException become
                    // notifications. Any other exception propagates.
                    switch (ex)
                    {
                        case SecurityException _:
                            ntfyText = IoC.LanguageIsEnglish ? "Insufficient permissions to write a file in this directory." : "Недостаточно прав для работы с файлами в данном каталоге.";
                            break;
                        case UnauthorizedAccessException _:
                        case IOException _:
                            ntfyText = IoC.LanguageIsEnglish ? "Error reading / writing to file." : "Ошибка чтения/записи в файл.";
                            break;
                        default:
                            throw;
                    }

                    // Both the title and the text follow the current language setting.
                    IoC.Notification.Notify(ntfyTitle, ntfyText);
                }
            }

            // Also reached after a successful export and after a file error has been reported.
            base.Execute(args);
        }

        private static void NotifySuccessResult()
        {
            var ntfyTitle = IoC.LanguageIsEnglish ? "Export to TXT" : "Экспорт в TXT";
            var ntfyText = IoC.LanguageIsEnglish ? "Export to TXT has been completed." : "Экспорт в TXT успешно завершен.";
            IoC.Notification.Notify(ntfyTitle, ntfyText);
        }
    }
}
