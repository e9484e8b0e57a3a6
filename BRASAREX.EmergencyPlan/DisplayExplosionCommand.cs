/*
 * Shell command that flips the explosion display flag on the shared ribbon view model, so each run
 * switches the display on or off. It cannot be auto-repeated, and it offers one default shortcut
 * entry.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class DisplayExplosionCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("845f1ea1-1db2-425c-8764-18e7f8658a89");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение взрыва";
                return "Display explosion";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.EmergencyPlanId); }
        }

        public override void Execute(object args)
        {
            // Reads and writes the same Default instance, so two runs in a row restore the
            // original state.
            RibbonBrasarexTabVM.Default.DisplayExplosion = !RibbonBrasarexTabVM.Default.DisplayExplosion;
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The entry sets only the command id and no key combination.
            yield return new KeyboardShortcut { ShellCommandId = IdValue };
        }
    }
}
