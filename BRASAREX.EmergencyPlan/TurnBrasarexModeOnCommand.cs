/*
 * Toggles RibbonBrasarexTabVM.Default.BrasarexIsOn, so each run switches the emergency response
 * plan mode on or off rather than only turning it on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class TurnBrasarexModeOnCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("bf3dd02e-a5c4-422b-95d7-dcef118ce83a");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Activate the emergency response plan" : "Задействование плана ликвидации аварий";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            RibbonBrasarexTabVM.Default.BrasarexIsOn = !RibbonBrasarexTabVM.Default.BrasarexIsOn;
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // A single-key shortcut with no second key, so each press of F5 flips the mode.
            yield return new KeyboardShortcut { FirstKey = Key.F5, ShellCommandId = IdValue };
        }
    }
}
