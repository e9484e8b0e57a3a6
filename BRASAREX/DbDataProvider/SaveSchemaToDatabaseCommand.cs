using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Saves the schema to the database through a new DatabaseDataProvider; on success the shell
    /// keeps it as current.
    /// </summary>
    internal class SaveSchemaToDatabaseCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("751a0584-e877-44c5-b1b8-1c4ccc4989fa");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Save the schema to the database" : "Сохранение схемы в базу данных";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            IoC.Shell.SaveSchemaAs(new DatabaseDataProvider());
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
