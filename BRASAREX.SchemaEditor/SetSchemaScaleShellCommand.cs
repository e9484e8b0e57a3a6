/*
 * Scales scheme objects. The modal ScaleSchemaForm supplies the targets and scale factor, a
 * ScaleObjectsCommand applies and registers the change, and the ribbon switches to edit mode. A
 * dialog result other than true ends the command with nothing changed and no base Execute.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Масштабирование схемы
    /// </summary>
    internal class SetSchemaScaleShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("d08f842e-ff28-4d74-8e2b-feab345e5f8c");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Scale the schema"
            : "Масштабирование схемы";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            var form = new ScaleSchemaForm { Owner = IoC.Shell.OwnerForDialogs };
            var formResult = form.ShowDialog();

            if (formResult != true)
            {
                return;
            }

            // The form's targets are copied into a list before the command is created.
            var command = new ScaleObjectsCommand(form.TargetObjects.ToList(), form.ScaleFactor);
            command.Execute();
            command.Register();

            RibbonEditTabVM.Default.TurnEditModeOn();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
