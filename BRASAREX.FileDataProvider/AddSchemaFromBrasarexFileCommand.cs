using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда "Addition schema from file".
    /// </summary>
    internal class AddSchemaFromBrasarexFileCommand : ShellCommandBase
    {
        /// <summary>
        /// Guid команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("24a2b877-a07c-48a1-9d8a-13c83a595a4e");

        #region ICommandBase

        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Отображаемое наименование команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Add a schema from a file" : "Добавление схемы из файла";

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
            // true adds the schema read by a fresh DataProvider to what is already open, unlike
            // the open command, which passes false.
            IoC.Shell.OpenSchema(new DataProvider(), true);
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
