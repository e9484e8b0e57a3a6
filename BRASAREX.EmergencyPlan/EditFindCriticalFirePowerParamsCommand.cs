/*
 * Opens the critical fire power parameters form as a modal dialog owned by the shell's dialog
 * owner window. base.Execute is called only after the form has been closed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal sealed class EditFindCriticalFirePowerParamsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("1c7a34b3-d4c9-4652-b521-c4fc38264998");
        public override Guid Id => IdValue;

        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Edit finding critical fire power parameters" : "Редактирование параметров нахождения критической мощности пожара";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            var form = new FindCriticalFirePowerParamsForm { Owner = IoC.Shell.OwnerForDialogs };
            form.ShowDialog();
            // Runs whatever button closed the form, since the result of ShowDialog is not checked.
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
