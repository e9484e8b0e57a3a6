/*
 * Opens RegulationsForm as a modal dialog owned by the shell's dialog owner window, and calls
 * base.Execute only after the form has been closed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class EditRegulationsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("9b6e5c1f-221c-463d-8d37-9b2a668c588a");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Measure exit time" : "Вычисление времени выхода";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            var form = new RegulationsForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            form.ShowDialog();
            // Runs whatever button closed the form, since the result of ShowDialog is not checked.
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
