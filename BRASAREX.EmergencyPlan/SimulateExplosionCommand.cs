/*
 * Opens the explosion simulation form modally over the shell's dialog owner and calls base.Execute
 * after it closes. The command is always enabled, and its default shortcut is C then E.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Моделирование взрыва.
    /// </summary>
    internal class SimulateExplosionCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("2324ef68-b6b6-4523-97bf-ed1872a48e5f");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Моделирование взрыва" : "Explosion simulation";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        /// <summary>
        /// No scene condition is checked, so the command is available on any scene.
        /// </summary>
        public override bool CanExecute(object args)
        {
            return true;
        }

        public override void Execute(object args)
        {
            // A fresh form is built for each simulation run.
            var explosionSimulationForm = new ExplosionSimulationForm { Owner = IoC.Shell.OwnerForDialogs };
            explosionSimulationForm.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Uses the same first key C as the fire resistance shortcut (C then U), so only the second
        /// key E selects this command.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.C,
                SecondKey = Key.E
            };
        }
    }
}
