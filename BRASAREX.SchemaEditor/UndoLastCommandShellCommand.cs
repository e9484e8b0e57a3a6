/*
 * Undoes the latest recorded command through ICommandHistoryService. The service is resolved from
 * IoC.Default with Ninject's Get on every call. CanExecute reports HasCommandsToUndo, and Execute
 * calls UndoLastCommand and then base.Execute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Команда отмены последней обратимой действия с объектом.
    /// </summary>
    internal class UndoLastCommandShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("7a80e754-8a40-4ae7-9553-97f8565b25b6");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Undo the last action" : "Отмена последней команды";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        /// <summary>
        /// CanExecute is false when the history has nothing to undo.
        /// </summary>
        public override bool CanExecute(Object args) => IoC.Default.Get<ICommandHistoryService>().HasCommandsToUndo;

        public override void Execute(Object args)
        {
            // The service is resolved again here rather than being stored in a field.
            IoC.Default.Get<ICommandHistoryService>().UndoLastCommand();
            base.Execute(args);
        }

        /// <summary>
        /// This returns false, so the command is not marked for automatic repeat.
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default is Ctrl+Z.
            yield return new KeyboardShortcut { FirstKey = Key.Z, ShellCommandId = IdValue, HasControlModifier = true };
        }
    }
}
