/*
 * Shows the projection type dialog and applies the choice only when the dialog returns true. If
 * the view model's RotateAirways is set, the ribbon enters edit mode and a RestoreSceneViewCommand
 * is executed with a null argument. In both cases the scene is then refreshed before the base
 * Execute.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Задание типа проекции
    /// </summary>
    internal class SetProjectionTypeShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("dc62feea-41ce-48f9-8684-b8194f7c4d5b");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Set the projection type"
            : "Задание типа проекции";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override void Execute(object args)
        {
            var form = new ProjectionTypeForm {Owner = IoC.Shell.OwnerForDialogs};
            var formResult = form.ShowDialog();

            // A dialog result other than true returns at once, with no refresh and no base
            // Execute.
            if (formResult != true)
            {
                return;
            }

            if (form.ViewModel.RotateAirways)
            {
                RibbonEditTabVM.Default.TurnEditModeOn();

                var restoreSceneViewCommand = new RestoreSceneViewCommand();
                restoreSceneViewCommand.Execute(null);
            }

            IoC.Scene.Refresh();
            base.Execute(args);
        }
    }
}
