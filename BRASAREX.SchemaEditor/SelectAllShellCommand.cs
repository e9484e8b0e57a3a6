/*
 * Runs SelectAllCommand on the scene as a registered command. Execute enables display edit mode
 * and turns on ribbon edit mode before the selection changes. CanExecute is not overridden here.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Выделить все видимые объекты.
    internal class SelectAllShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("8532fdd9-9a6b-45ae-b00e-fb881a54e39a");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Select all visible objects" : "Выделение всех видимых объектов";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(Object args)
        {
            var scene = IoC.Scene;
            scene.EnabledDisplayEditMode();
            RibbonEditTabVM.Default.TurnEditModeOn();
            // Execute returns the command, so Register is chained onto the same instance after it
            // has run.
            new SelectAllCommand().Execute().Register();
            base.Execute(args);
        }

        /// <summary>
        /// This returns false, the same as the other selection commands in this group.
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut{FirstKey = Key.A, ShellCommandId = IdValue, HasControlModifier = true};
            // The defaults are Ctrl+A, and the key sequence S then A.
            yield return new KeyboardShortcut{FirstKey = Key.S, SecondKey = Key.A, ShellCommandId = IdValue};
        }
    }
}
