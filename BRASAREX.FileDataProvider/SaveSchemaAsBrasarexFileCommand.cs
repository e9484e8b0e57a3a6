using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда "Saving the schema to a file".
    /// </summary>
    internal class SaveSchemaAsBrasarexFileCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("7c0f3b52-2f4e-4d59-9a8e-3b1d6a4e0f21");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Save the schema to a file" : "Сохранение схемы в файл";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            // A new DataProvider asks for the file name; on success the shell keeps it as current.
            IoC.Shell.SaveSchemaAs(new DataProvider());
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
