/*
 * Opens the modal selection-filtering dialog for the current scene. CanExecute requires
 * Scene.LastSelected to be set. Execute checks this again, shows the dialog owned by the shell's
 * dialog owner window, and calls base.Execute once the dialog closes.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда фильтрации выделенных объектов на текущей схеме.
    internal class FilterSelectedObjectsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("96d7d035-eb1b-4589-b1fe-5421f455d281");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Filter the current selection" : "Наложение фильтра на выделенные объекты";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override bool CanExecute(Object args)
        {
            var scene = IoC.Scene;
            return scene.LastSelected != null;
        }

        public override void Execute(Object args)
        {
            var scene = IoC.Scene;
            // This repeats the CanExecute test, because Execute can be invoked without it.
            if (scene.LastSelected == null)
                return;
            // ShowDialog blocks until the dialog closes. Its result is ignored, so base.Execute
            // runs whether the dialog was confirmed or cancelled.
            new SelectionFilteringForm { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();

            base.Execute(args);
        }

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The only default is the key sequence F then F, with no modifier.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.F, SecondKey = Key.F};
        }
    }
}
