/*
 * Opens the fire resistance analysis form modally over the shell's dialog owner, then calls
 * base.Execute. The command is always enabled, and its default shortcut is C then U.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Анализ устойчивости при пожаре.
    /// </summary>
    internal class RunFireResistanceAnalysisCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("3d3bc484-7ac6-419f-8cce-caf06ce62556");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Анализ устойчивости при пожаре"
            : "Fire resistance analysis";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        /// <summary>
        /// No scene condition is checked, so the analysis can be opened even on an empty scene.
        /// </summary>
        public override bool CanExecute(object args)
        {
            return true;
        }

        public override void Execute(object args)
        {
            // A new form is created each time, so no earlier analysis state is reused.
            var analysisForm = new FireResistanceAnalysisForm { Owner = IoC.Shell.OwnerForDialogs };
            analysisForm.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Shares the first key C with the explosion simulation shortcut (C then E); the second key
        /// tells the two apart.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.C,
                SecondKey = Key.U
            };
        }
    }
}
