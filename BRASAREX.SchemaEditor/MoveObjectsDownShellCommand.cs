/*
 * Moves selected layered objects down relative to other objects as one registered command. Execute
 * turns on ribbon edit mode and keeps only the selected ITopLayerLevelObject items that have both
 * a LayerLevel and a Layer. It passes them as an array to MoveObjectDownCommand, which is executed
 * and then registered. CanExecute only checks that something was last selected, so the array is
 * empty when no selected object qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда переместить выделенные объекты вниз.
    internal class MoveObjectsDownShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("fb572dfb-17a1-4b85-a9ae-51f517bfb3e7");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Moves the selected objects down" : "Перемещение выделенных объектов вниз";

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
                // The as cast yields null for objects that do not implement the interface. The ?.
                // in the next line then makes the test false instead of throwing.
                var layerObj = obj as ITopLayerLevelObject;
                // Example: if three objects are selected and one has no Layer, the array holds
                // two.
                if (layerObj?.LayerLevel != null && layerObj.Layer != null)
                    objs.Add(layerObj);
            }

            // An empty array is still passed on, executed and registered.
            var cmd = new MoveObjectDownCommand(objs.ToArray());
            cmd.Execute();
            cmd.Register();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut{FirstKey = Key.J, ShellCommandId = IdValue, HasControlModifier = true};
            // Key.Next is the Page Down key.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.Next};
            // This adds the key sequence L then minus, alongside Ctrl+J and Page Down.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.L, SecondKey = Key.OemMinus};
        }
    }
}
