/*
 * Zooms the schema view out by one step and binds Ctrl+Minus as the default shortcut. The command
 * mirrors ZoomInCommand: same category, bilingual caption, and no auto-repeat.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class ZoomOutCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new("2b2af08e-2f0a-4773-92ff-c91bcc522aab");

        public override Guid Id => IdValue;


        public override string DisplayName => !IoC.LanguageIsEnglish ? "Удаление от схемы" : "Zoom out";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);

        public override void Execute(object args)
        {
            // Dividing by the same factor that ZoomInCommand multiplies by means 1.21 becomes 1.1,
            // then about 1.0. The scale shrinks toward zero but never reaches it.
            IoC.Navigator.Scale /= 1.1;
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // OemMinus is the main keyboard's minus key, not the numeric keypad key.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.OemMinus, HasControlModifier = true };
        }
    }
}
