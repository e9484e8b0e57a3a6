/*
 * Rotates scheme objects. A modal RotateSchemaForm supplies the targets and angle, a
 * RotateObjectsCommand applies and registers the rotation, and the ribbon is switched into edit
 * mode. Any dialog result other than true leaves the scheme unchanged and skips base Execute.
 */
using System;
using System.Linq;
using BRASAREX.AirRequirements.Common.Messages;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Вращение схемы
    /// </summary>
    internal class RotateSchemaShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("04854043-1a52-41ae-8db3-1e6fa189d0f0");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Rotate the schema" 
            : "Вращение схемы";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            var form = new RotateSchemaForm { Owner = IoC.Shell.OwnerForDialogs };
            var formResult = form.ShowDialog();

            if (formResult != true)
            {
                return;
            }

            // ToList copies the form's targets into a list before the command is built.
            var command = new RotateObjectsCommand(form.TargetObjects.ToList(), form.RotationAngle);
            command.Execute();
            command.Register();

            RibbonEditTabVM.Default.TurnEditModeOn();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
