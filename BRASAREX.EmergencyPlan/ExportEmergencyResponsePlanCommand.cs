/*
 * Exports the emergency response plan report to a Word file the user picks, then opens that file
 * with the application registered for it. The command is enabled only when at least one visible
 * scene node is a position. Report creation runs through a TimeConsumingProcess on the UI thread.
 * Any exception aborts that process and is shown in an error box.
 */
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Экспорт плана ликвидации аварии.
    /// </summary>
    internal class ExportEmergencyResponsePlanCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("0c5bc119-7cff-4e3e-9329-cd24ec923823");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Экспорт ПЛА"
            : "Export BRASAREX";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override bool CanExecute(object args)
        {
            return IoC.Scene.VisibleNodes().Any(n => n.IsPosition());
        }

        public override void Execute(object args)
        {
            // Выбор места для сохранения
            var dialog = new SaveFileDialog
            {
                Filter = "Word|*.docx|All|*.*",
                FilterIndex = 0,
            };

            // A cancelled dialog or an empty file name ends the command before any report is
            // created, and base.Execute is not reached.
            if (dialog.ShowDialog() != true || string.IsNullOrEmpty(dialog.FileName)) return;

            var statusExport = new TimeConsumingProcess { OperationName = DisplayName };
            try
            {
                statusExport.ExecuteOnUIThread(() => EmergencyReportService.CreateReport(dialog.FileName, null, true), IoC.Shell.OwnerForDialogs);

                string path = dialog.FileName;
                // If no file exists at the chosen path, the method returns here and base.Execute
                // is skipped as well.
                if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
                // UseShellExecute makes the operating system open the document with its associated
                // program.
                new Process { StartInfo = new ProcessStartInfo(path) { UseShellExecute = true } }.Start();
            }
            catch (Exception ex)
            {
                // After an error is shown, control falls through to base.Execute.
                statusExport.AbortOperation();
                IoC.MessageBox.ShowError(ex.Message);
            }

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
