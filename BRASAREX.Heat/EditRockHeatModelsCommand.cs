/*
 * Shell command that opens the rock heat model editor as a modal dialog owned by the shell's
 * dialog owner. Once the dialog closes, it runs the base Execute.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Unlike the create and calculate commands, this command declares no default keyboard
    /// shortcut.
    /// </summary>
    internal class EditRockHeatModelsCommand : ShellCommandBase
    {
        /// <summary>
        /// Gets command's id
        /// </summary>
        public static readonly Guid IdValue = new Guid("9cb18fe1-5433-4d13-8235-e9d9949cfdc7");

        /// <summary>
        /// Gets command's id
        /// </summary>
        public override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Gets display name
        /// </summary>
        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Open the rock heat models' editor" : "Редактирование моделей нестационарного теплообмена с породой"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HeatId); }
        }

        public override void Execute(object args)
        {
            var editor = new RockHeatEditor { Owner = IoC.Shell.OwnerForDialogs };
            // The dialog result is not inspected, so the base Execute runs even when the editor is
            // cancelled.
            editor.ShowDialog();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
