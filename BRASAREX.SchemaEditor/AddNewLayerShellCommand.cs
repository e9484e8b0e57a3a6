/*
 * Adds a layer to the scheme: runs an AddLayerCommand, registers it after it has executed, then
 * calls the base Execute. It offers one default two-key shortcut and cannot be auto-repeated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Добавление нового слоя
    /// </summary>
    internal class AddNewLayerShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("26b6596f-724e-474c-9849-3d04c4a4b734");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Add a new layer"
            : "Добавление нового слоя";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            var command = new AddLayerCommand();
            command.Execute();
            // Register is called only after Execute has applied the new layer.
            command.Register();
            base.Execute(args);
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The single default chord is L followed by N, tied to this command through IdValue.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.L,
                SecondKey = Key.N
            };
        }

        public override bool CanBeAutoRepeated => false;
    }
}
