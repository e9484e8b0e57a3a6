using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда "Opening the schema from the file".
    /// </summary>
    internal class OpenSchemaFromBrasarexFileCommand : ShellCommandBase
    {
        /// <summary>
        /// Guid команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("1016acda-8963-4c24-9806-0c486bd0c952");

        #region ICommandBase

        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Отображаемое наименование команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Open a schema from a file" : "Открытие схемы из файла";

        /// <summary>
        /// Отображаемое наименование категории команд.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="args">Аргументы команды.</param>
        public override void Execute(object args)
        {
            // false makes the shell replace the open schema instead of adding to it; each run uses
            // a new DataProvider, so no state carries over between opens.
            IoC.Shell.OpenSchema(new DataProvider(), false);
            // The base runs only after OpenSchema returns.
            base.Execute(args);
        }
        #endregion

        #region CommandBase

        /// <summary>
        /// Можно ли автоматически выполнять эту команду при нажатии и удержании горячей клавиши.
        /// </summary>
        public override bool CanBeAutoRepeated => false;
        #endregion
    }
}
