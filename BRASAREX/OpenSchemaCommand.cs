/*
 * Shell command that asks the shell to open a schema and registers Ctrl+O as its default shortcut.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Открывает схему
    /// </summary>
    internal class OpenSchemaCommand : ShellCommandBase
    {
        #region Класс состояния

        public static readonly Guid IdValue = new Guid("24dbf2b4-0331-47f8-b038-cef3972ae1df");

        public override Guid Id => IdValue;

        #endregion

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Открытие схемы" : "Open a schema";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        public override void Execute(object args)
        {
            // Passes null and false to the shell, whichever way the command was started; the
            // arguments given to Execute reach only the base call.
            IoC.Shell.OpenSchema(null, false);
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Yields a single shortcut whose ShellCommandId is this command's IdValue, so Ctrl+O
        /// resolves back to this command.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.O,
                HasControlModifier = true
            };
        }
    }
}
