/*
 * Lets the user pick an .xlsx file, opens it as a ClosedXML workbook and shows an ImportForm over
 * it as a modal dialog. The file work is wrapped in ErrorHandler.TryExecuteFileAction, and the
 * base Execute runs once that call returns, but not when the dialog is cancelled.
 */
namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using ClosedXML.Excel;
    using BRASAREX.WelmeRen.Common;
    using Microsoft.Win32;

    /// <summary>
    /// ShellCommand для добавления таблицы из файла формата Excel.
    /// </summary>
    internal class ImportTableShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("57531816-cb67-4364-9f51-3fa21acecdf5");

        #region IShellCommand Members

        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Текст, который отображается при вызове команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ?
                    "Add a table from an Excel file"
                    : "Добавление таблицы из файла Excel";
            }
        }

        /// <summary>
        /// Категория команды.
        /// </summary>
        public override string CategoryName
        {
            get
            {
                // Derives from ShellCommandBase rather than TableShellCommand, so it is filed
                // under the common category and skips the selected-table check in CanExecute.
                return IoC.Language.Text(CommonUITextModule.CommonId);
            }
        }

        /// <summary>
        /// Выполняет команду.
        /// </summary>
        /// <param name="args">Аргументы, необходимые для выполнения команды.</param>
        public override void Execute(object args)
        {
            var filter = IoC.LanguageIsEnglish ?
                "Excel files|*.xlsx"
                : "Файлы Excel|*.xlsx";

            var dlg = new OpenFileDialog
                          {
                              FilterIndex = 0,
                              Filter = filter
                          };

            // ShowDialog returns a nullable bool, so both false and null count as a cancel.
            if (dlg.ShowDialog() != true)
            {
                return;
            }

            if (dlg.FileName == null)
            {
                return;
            }

            ErrorHandler.TryExecuteFileAction(
                () =>
                {
                    // The using block disposes the workbook only after ShowDialog returns, so the
                    // form can read it for as long as it is open.
                    using(var workbook = new XLWorkbook(dlg.FileName))
                    {
                        var importForm = new ImportForm(workbook);
                        // Owning the form to the shell's dialog owner keeps it above the main
                        // window.
                        importForm.Owner = IoC.Shell.OwnerForDialogs;

                        importForm.ShowDialog();
                    }
                });

            // Выводим сообщение в оповещатор.
            base.Execute(args);
        }

        #endregion
    }
}
