/*
 * Opens the pump editor as a modal dialog owned by the shell's dialog owner window. Unlike the
 * pipe editor command, it does not refresh the scene afterward.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class OpenPumpEditorCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("4415a530-924d-47c9-ab13-9a3d73740d0c");

        public override Guid Id => IdValue;

        public override String DisplayName => IoC.LanguageIsEnglish
            ? "Open the pump editor"
            : "Открытие редактора насосов";

        public override String CategoryName => IoC.Language.Text(CommonUITextModule.PipesId);

        public override void Execute(Object args)
        {
            PumpEditor dialog = new PumpEditor { Owner = IoC.Shell.OwnerForDialogs };
            // Blocks until the editor closes. The dialog's result is ignored, and the base Execute
            // always runs next.
            dialog.ShowDialog();
            base.Execute(args);
        }

        public override Boolean CanBeAutoRepeated => false;
    }
}
