/*
 * Turns on the scene's dynamic smoke display mode and offers D then F as its default keyboard
 * shortcut.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Отображение в схеме текущего выбранного динамического задымления
    /// </summary>
    internal class DisplaySmokeCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("ee36db72-0e2c-4bab-9a15-5c693bb9b9ea");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Отображение задымления" : "Display smoke spreading";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            // Enabled by mode identifier; SaveSmokeToSchemeCommand checks this same identifier
            // before it copies smoke results.
            IoC.Scene.EnableDisplayMode(DisplayDynamicSmokeMode.ModeId);
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Yields a single two-key shortcut; ShellCommandId must equal IdValue so the keys lead
        /// back to this command.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.D,
                SecondKey = Key.F
            };
        }
    }
}
