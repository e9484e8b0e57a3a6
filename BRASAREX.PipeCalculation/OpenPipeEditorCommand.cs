/*
 * Opens the pipe editor as a modal dialog owned by the shell's dialog owner window, then refreshes
 * the scene once the dialog closes.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class OpenPipeEditorCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("1c0d2ecd-203e-43c8-adf0-3cde918e28b3");

        public override Guid Id => IdValue;

        public override String DisplayName =>
            IoC.LanguageIsEnglish ? "Open the pipe editor" : "Открытие редактора труб";

        public override String CategoryName => IoC.Language.Text(CommonUITextModule.PipesId);

        public override void Execute(Object args)
        {
            PipeEditor dialog = new PipeEditor { Owner = IoC.Shell.OwnerForDialogs };
            dialog.ShowDialog();
            // Runs however the dialog was closed, because the dialog result is not checked.
            IoC.Scene.Refresh();
            base.Execute(args);
        }

        public override Boolean CanBeAutoRepeated => false;
    }
}
