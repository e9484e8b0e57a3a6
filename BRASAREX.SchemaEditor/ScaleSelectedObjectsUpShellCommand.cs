/*
 * Enlarges each selected scene object. Execute wraps one EnlargeObjectCommand per object in a
 * ContainerCommand, executes it and registers it as a single command. CanExecute requires a
 * last-selected object, while Execute only guards against a null SelectedObjects collection.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Увеличить выделенные объекты схемы.
    internal class ScaleSelectedObjectsUpShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("13e12428-4486-4bd9-ac0c-1dbb08263deb");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Enlarge the selected objects" : "Увеличение выделенных объектов";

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
                cmd.Add(new EnlargeObjectCommand(obj));
            // The whole batch is applied first and registered afterwards as one command.
            cmd.Execute();
            cmd.Register();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The defaults are Ctrl+K, and the key sequence O then plus.
            yield return new KeyboardShortcut { FirstKey = Key.K, ShellCommandId = IdValue, HasControlModifier = true };
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.O, SecondKey = Key.OemPlus};
        }
    }
}
