/*
 * Zooms the schema view in by one step and binds Ctrl+Plus as the default shortcut. Its caption is
 * English or Russian, and it is grouped under the shared View category.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class ZoomInCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new("de083b03-fc47-432e-8ccf-d135f79bd2b8");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Приближение к схеме" : "Zoom in";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.ViewId);

        public override void Execute(object args)
        {
            // Each step multiplies the scale by 1.1, so two steps from 1.0 give 1.21. Division in
            // ZoomOutCommand reverses one step, up to floating-point rounding.
            IoC.Navigator.Scale *= 1.1;
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The key is OemPlus, the main keyboard's plus/equals key, not the numeric keypad key.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.OemPlus, HasControlModifier = true };
        }
    }
}
