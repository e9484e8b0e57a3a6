/*
 * Moves selected layered objects up relative to other objects as one registered command. Execute
 * turns on ribbon edit mode and keeps only the selected ITopLayerLevelObject items that have both
 * a LayerLevel and a Layer. It passes them as an array to MoveObjectUpCommand, which is executed
 * and then registered. CanExecute only checks for a last-selected object, so the array can be
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда переместить выделенные объекты вверх.
    internal class MoveObjectsUpShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("8aca9c9d-afd3-4fec-8ab5-102ad36f2afa");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Move the selected objects up" : "Перемещение выделенных объектов вверх";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override bool CanExecute(Object args)
        {
            var scene = IoC.Scene;
            return scene.LastSelected != null;
        }

        public override void Execute(Object args)
        {
            RibbonEditTabVM.Default.TurnEditModeOn();

            // список выделенных объектов схемы, которые можно переместить относительно других
            var objs = new List<ITopLayerLevelObject>();
            foreach (var obj in IoC.Scene.SelectedObjects)
            {
                // Objects that do not implement the interface become null. The ?. in the next line
                // excludes them without throwing.
                var layerObj = obj as ITopLayerLevelObject;
                // Example: if four objects are selected and two lack a LayerLevel, two objects are
                // moved.
                if (layerObj?.LayerLevel != null && layerObj.Layer != null)
                    objs.Add(layerObj);
            }

            // An empty array is still passed on, executed and registered.
            var cmd = new MoveObjectUpCommand(objs.ToArray());
            cmd.Execute();
            cmd.Register();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut{FirstKey = Key.H, ShellCommandId = IdValue, HasControlModifier = true};
            // Key.Prior is the Page Up key.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.Prior};
            // This adds the key sequence L then plus, alongside Ctrl+H and Page Up.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.L, SecondKey = Key.OemPlus};
        }
    }
}
