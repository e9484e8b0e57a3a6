/*
 * Shrinks each selected scene object. Execute wraps one ReduceObjectCommand per object in a
 * ContainerCommand, executes it and registers it as a single command. CanExecute requires a
 * last-selected object, while Execute only guards against a null SelectedObjects collection.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Уменьшить выделенные объекты схемы.
    internal class ScaleSelectedObjectsDownShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("01fabc12-9cd4-4e78-b961-47e46aab9d22");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Reduce the selected objects" : "Уменьшение выделенных объектов";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override bool CanExecute(Object args)
        {
            var scene = IoC.Scene;
            return scene.LastSelected != null;
        }

        public override void Execute(Object args)
        {
            // A null collection ends the method without creating a command or calling
            // base.Execute.
            if (IoC.Scene.SelectedObjects == null)
                return;

            var cmd = new ContainerCommand((string)null);
            // Every selected object is added, with no type filter, unlike the move commands.
            foreach (var obj in IoC.Scene.SelectedObjects)
                cmd.Add(new ReduceObjectCommand(obj));
            // The whole batch is applied first and registered afterwards as one command.
            cmd.Execute();
            cmd.Register();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The defaults are Ctrl+L, and the key sequence O then minus.
            yield return new KeyboardShortcut { FirstKey = Key.L, ShellCommandId = IdValue, HasControlModifier = true };
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.O, SecondKey = Key.OemMinus};
        }
    }
}
