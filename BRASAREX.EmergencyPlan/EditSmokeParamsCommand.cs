/*
 * Opens the smoke spreading parameters dialog modally over the shell's dialog owner, then calls
 * base.Execute once the dialog closes.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Редактирование параметров динамического задымления.
    /// </summary>
    internal class EditSmokeParamsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("2f04fb6c-2f68-4589-88e1-dd62bfd7af1a");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish ? "Редактирование параметров динамического задымления" : "Edit smoke spreading parameters";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            // A new form is created each time, so nothing from a previous edit session is reused.
            var smokeServiceForm = new SmokeParamsForm { Owner = IoC.Shell.OwnerForDialogs };
            smokeServiceForm.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
