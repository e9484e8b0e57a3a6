/*
 * Shell command that opens the explosion parameters form as a modal dialog owned by the shell
 * window, and runs base.Execute once the form closes; it is excluded from auto-repeat.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class EditExplosionParamsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("1ba75fb8-0a33-4642-906b-cf8cead15fd5");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Редактирование параметров взрыва";
                return "Edit explosion parameters";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.EmergencyPlanId); }
        }

        public override void Execute(object args)
        {
            var form = new ExplosionParamsForm();
            // An owned window stays above its owner and is minimised with it.
            form.Owner = IoC.Shell.OwnerForDialogs;
            form.ShowDialog();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
