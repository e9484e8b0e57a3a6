using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Команда экспорта в Excel.
    /// </summary>
    public class ExportToExcelRibDataShellCommand : ShellCommandBase
    {
        #region Индентификатор команды

        /// <summary>
        /// Индентификатор по умолчанию.
        /// </summary>
        public static readonly Guid IdValue = new Guid("77b8c157-b895-4f4a-b550-d71b4fa3b95f");

        /// <summary>
        /// Идентификатор команды, задающий ее место в системе.
        /// </summary>
        public override Guid Id => IdValue;

        #endregion Индентификатор команды

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish) return "Export data to Excel";
                return "Экспорт данных в Excel";
            }
        }

        /// <summary>
        /// Наименование категории, под которой будет функционировать команда.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

        /// <summary>
        /// Может ли команда автоматически повторяться при отжатой клавише мыши. Используется в меню, ленте.
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="args">аргументы.</param>
        public override void Execute(Object args)
        {
            // One shared form instance is reused. Its owner is set again on every call so the
            // dialog opens over the current shell window.
            ExportRibDataForm.Default.Owner = IoC.Shell.OwnerForDialogs;
            ExportRibDataForm.Default.ShowDialog();
            // ShowDialog blocks, so the base call runs after the form closes, whatever the user
            // chose.
            base.Execute(args);
        }
    }
}
