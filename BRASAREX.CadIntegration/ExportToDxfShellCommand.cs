/*
 * Writes the current schema to a DXF file. A save dialog supplies the target path, and
 * ExportSchemaToDxfTask runs on that path on the calling thread. A success notification and
 * base.Execute follow.
 */
using Microsoft.Win32;

using BRASAREX.WelmeRen.Common;

using System;

namespace BRASAREX.CadIntegration
{
    using BRASAREX.CadIntegration.Shell_Commands;

    /// <summary>
    /// Команда экспорта модели-схемы в DXF.
    /// </summary>
    internal class ExportToDxfShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("d9b7c9b8-4320-4eed-ad35-84c50a935248");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Export the schema to an DXF file" : "Экспортировать схему в DXF файл";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public override void Execute(object args)
        {
            // Подготовка фильтров для отображения в основном диалоговом окне
            var filter = IoC.LanguageIsEnglish ? "DXF files|*.dxf|All files|*.*" : "DXF файлы|*.dxf|Все файлы|*.*";
            var dialog = new SaveFileDialog
            {
                Filter = filter,
                FilterIndex = 0
            };
            // Cancelling the dialog returns before the export and before base.Execute.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var exportToDxfTask = new ExportSchemaToDxfTask();
            // If Export throws, the exception propagates, and neither the notification nor
            // base.Execute is reached.
            exportToDxfTask.Export(dialog.FileName);

            var notifyTitle = IoC.LanguageIsEnglish ? "Export to DXF" : "Экспорт в DXF";
            var notifyMessage = IoC.LanguageIsEnglish ? "Export to DXF has been completed." : "Экспорт в DXF успешно завершен.";
            // The notification is shown after any Export call that returns normally; no result
            // from the task is checked.
            IoC.Notification.Notify(notifyTitle, notifyMessage);

            base.Execute(args);
        }
    }
}
