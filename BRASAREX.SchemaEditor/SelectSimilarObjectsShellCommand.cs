/*
 * Selects objects similar to the last-selected one through a modal dialog. Execute reads
 * Scene.LastSelected once, enables display edit mode and shows SimilarObjectsSelectorForm for that
 * object. Only a confirmed dialog with a chosen selector leads to SelectSimilarObjects on that
 * same object, followed by base.Execute.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда выделить подобные объекты.
    internal class SelectSimilarObjectsShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("7cbf05ea-7a77-4cc5-a335-2aae122e8e6b");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Select similar objects" : "Выделение подобных объектов";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override bool CanExecute(Object args)
        {
            var scene = IoC.Scene;
            return scene.LastSelected != null;
        }

        public override void Execute(Object args)
        {
            // The object is read once, so the dialog and the selector both work with the same
            // object.
            IVisualObject lastSelectedObject = IoC.Scene.LastSelected;
            if (lastSelectedObject == null)
                return;

            IoC.Scene.EnabledDisplayEditMode();

            SimilarObjectsSelectorForm form;

            form = new SimilarObjectsSelectorForm(lastSelectedObject) { Owner = IoC.Shell.OwnerForDialogs };
            
            // ShowDialog returns a nullable bool, and only true counts. A result of false or null
            // returns early, as does the lack of a chosen selector.
            var dr = form.ShowDialog();
            if (dr != true || form.ViewModel.SelectedSelector == null)
                return;

            // The chosen selector performs the selection, using the object captured before the
            // dialog opened.
            form.ViewModel.SelectedSelector.SelectSimilarObjects(lastSelectedObject);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default is the key sequence S then S.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.S, SecondKey = Key.S};
        }
    }
}
