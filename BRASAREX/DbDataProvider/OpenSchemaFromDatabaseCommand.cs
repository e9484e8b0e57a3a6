using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Opens a schema from the database through a new DatabaseDataProvider (log-on, then the
    /// choice of mine and schema).
    /// </summary>
    internal class OpenSchemaFromDatabaseCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("be566760-9bec-4571-b07f-fc88abf4bd2e");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Open a schema from the database" : "Открытие схемы из базы данных";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            IoC.Shell.OpenSchema(new DatabaseDataProvider(), false);
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
