/*
 * Starts pasting clipboard content into the active schema by choosing which algorithm becomes
 * current. CanExecute requires at least one clipboard object. If the clipboard holds exactly one
 * IRibItem, a copy of it is made and passed with the original to AddRibItemAlgorithm. Any other
 * content, including several rib items, goes to PasteAlgorithm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда "Вставить объект из буфера обмена в активную схему".
    internal class PasteShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("0017742e-9e34-47db-8510-d919483e3dbf");

        public override Guid     Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Paste from the clipboard" : "Вставка объектов из буфера обмена";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override bool CanExecute(Object args)
        {
            var clipboardObjects = IoC.Clipboard.Objects;
            return clipboardObjects.Any();
        }

        public override void Execute(Object args)
        {
            RibbonEditTabVM.Default.TurnEditModeOn();

            // вставляемые из буфера объекты
            var insertObjects = IoC.Clipboard.Objects.ToList();

            // Example: one rib item takes this branch. Two rib items, or one item of another type,
            // take the else branch.
            if (insertObjects.Count == 1 && insertObjects[0] is IRibItem)
            {
                var ribItem = insertObjects[0] as IRibItem;
                // Copy is called with all three flags false. The result is cast with as, so a
                // result that is not an IRibItem becomes null.
                var newRibItem = ribItem?.Copy(false, false,false) as IRibItem;
                IoC.Algorithm.Current = new AddRibItemAlgorithm(newRibItem, ribItem);
            }
            else
                IoC.Algorithm.Current = new PasteAlgorithm();

            // base.Execute runs on both branches.
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default is Ctrl+V.
            yield return new KeyboardShortcut{FirstKey = Key.V, ShellCommandId = IdValue, HasControlModifier = true};
        }
    }
}
