/*
 * Shell command that asks for a .txt path, runs ExportSchemaToRallatec3DTask on it and reports the
 * outcome through IoC.Notification. All user-facing text is chosen by IoC.LanguageIsEnglish.
 */
using BRASAREX.CadIntegration;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System;
using System.IO;
using System.Security;
using System.Threading;

namespace BRASAREX.CadIntegration.Shell_Commands
{
    internal sealed class ExportToRallatec3DShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Id returns this fixed value for every instance.
        /// </summary>
        public static readonly Guid IdValue = new Guid("E2D1B342-3E95-4AFD-9E3A-74D2702B4B76");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Export the schema to an Rallatec3D file"
            : "Экспортировать схему в Rallatec3D файл";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override async void Execute(object args)
        {
            var filter = IoC.LanguageIsEnglish ? "TXT files|*.txt" : "TXT файлы|*.txt";
            var saveFileDialog = new SaveFileDialog() { Filter = filter, FilterIndex = 0 };
            // Cancelling the dialog returns at once, without calling base.Execute.
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            var task = new ExportSchemaToRallatec3DTask(saveFileDialog.FileName);
            try
            {
                // The export runs with no cancellation token, so it cannot be cancelled from here.
                await task.ExportAsync(CancellationToken.None);
                NotifySuccessResult();
            }
            catch (Exception ex)
            {
                var ntfyTitle = IoC.LanguageIsEnglish ? "Export error to Rallatec3D" : "Ошибка экспорта в Rallatec3D";

                string ntfyText;
                // SecurityException, UnauthorizedAccessException and IOException become a
                // notification. Any other exception is rethrown and skips base.Execute. Because
                // Execute is async void, that exception surfaces on the captured synchronization
                // context rather than to an awaiting caller.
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

                IoC.Notification.Notify(ntfyTitle, ntfyText);
            }

            // Reached after success or after a handled file error, once the awaited export has
            // finished.
            base.Execute(args);
        }

        private static void NotifySuccessResult()
        {
            var ntfyTitle = IoC.LanguageIsEnglish ? "Export to Rallatec3D" : "Экспорт в Rallatec3D";
            var ntfyText = IoC.LanguageIsEnglish ? "Export to Rallatec3D has been completed." : "Экспорт в Rallatec3D успешно завершен.";
            IoC.Notification.Notify(ntfyTitle, ntfyText);
        }
    }
}
