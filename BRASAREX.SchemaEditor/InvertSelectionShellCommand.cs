/*
 * Inverts the scene's selection as a registered command. Execute first enables display edit mode
 * on the scene and switches the ribbon edit tab into edit mode. It then runs
 * InvertSelectionCommand and registers the instance that Execute returns.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Инвертировать выделение.
    internal class InvertSelectionShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("5c28e4ae-4c28-4089-9706-bb6d364a36b5");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Invert the selection" : "Инвертирование выделения";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(Object args)
        {
            var scene = IoC.Scene;
            scene.EnabledDisplayEditMode();
            RibbonEditTabVM.Default.TurnEditModeOn();
            // Execute returns the command, so Register is chained onto the same object after it
            // has run.
            new InvertSelectionCommand().Execute().Register();
            base.Execute(args);
        }

        /// <summary>
        /// This returns false, unlike the move, scale and paste commands in this group.
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default is the key sequence S then I.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.S, SecondKey = Key.I};
        }
    }
}
