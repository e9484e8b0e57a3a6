/*
 * Starts interactive path selection by enabling display edit mode on the scene and then making
 * SelectPathOnSchemaAlgorithm the current algorithm. Nothing is selected in this method itself.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Выбрать путь на схеме.
    internal class SelectPathShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("880c19cd-b2bb-4a48-92b0-021ab79a5fb0");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Select path" : "Выделение пути";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(Object args)
        {
            var scene = IoC.Scene;
            scene.EnabledDisplayEditMode();
            // Only the current algorithm is replaced here. base.Execute follows at once, without
            // waiting for a path to be chosen.
            IoC.Algorithm.Current = new SelectPathOnSchemaAlgorithm();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The default is the key sequence S then W.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.S, SecondKey = Key.W};
        }
    }
}
