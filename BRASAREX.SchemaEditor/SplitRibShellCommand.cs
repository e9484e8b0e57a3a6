/*
 * Starts insertion of a split point on an airway by making InsertSplitPointAlgorithm the current
 * algorithm. The method needs no selection, and CanExecute is not overridden here.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда вставки точки разделения на выработке
    internal class SplitRibShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("a84ea3b1-0848-4f31-9852-66e40194a9b4");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Split an airway" : "Разделение выработки";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(Object args)
        {
            // Any algorithm that was current before is replaced, and base.Execute follows
            // immediately.
            IoC.Algorithm.Current = new InsertSplitPointAlgorithm();
            base.Execute(args);
        }

        /// <summary>
        /// This returns true, unlike the selection commands.
        /// </summary>
        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut{FirstKey = Key.G, ShellCommandId = IdValue, HasControlModifier = true};
            // This adds the key sequence V then V, alongside Ctrl+G.
            yield return new KeyboardShortcut{ShellCommandId = IdValue, FirstKey = Key.V, SecondKey = Key.V};
        }
    }
}
