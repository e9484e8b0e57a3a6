/*
 * Opens the airflow stability parameters form as a modal dialog owned by the shell's dialog owner
 * window. base.Execute is called only after the form has been closed.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal sealed class EditAirflowCalculateStabilityParamsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("ee7aa969-f966-4cc5-918c-f754d7709331");
        public override Guid Id => IdValue;

        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Edit airflow stability calculation parameters" : "Редактирование параметров рассчета устойчивости";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            var form = new AirFlowStabilityParamsForm { Owner = IoC.Shell.OwnerForDialogs };
            form.ShowDialog();
            // Runs whatever button closed the form, since the result of ShowDialog is not checked.
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
