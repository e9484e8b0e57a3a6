using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.OptimalControl
{
    #region Commands

    /// <summary>
    /// The command used when we have to run optimization algorithm.
    /// </summary>
    internal class ApplyOptimalControlCommand : ShellCommandBase
    {
        /// <summary>
        /// Gets the unique identifier of the command.
        /// </summary>
        public static readonly Guid IdValue = new Guid("adfbfbbe-6c20-46f8-8bff-728b75034c13");
        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Минимизировать напор вентиляторов" : "Minimize fan pressures"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="args">The command parameter.</param>
        public override void Execute(object args)
        {
            // ShowDialog blocks until the form closes, so base.Execute runs only after the
            // calculation dialog is dismissed.
            new AirControlCalculationForm {Owner = IoC.Shell.OwnerForDialogs}.ShowDialog();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            // Auto-repeat is disabled because each run opens a modal dialog.
            get { return false; }
        }
    }

    /// <summary>
    /// The command that shows the dialog allowing to edit the optimal control algorithm's parameters.
    /// </summary>
    internal class EditAirControlParametersCommand : ShellCommandBase
    {
        /// <summary>
        /// Gets the unique identifier of the command.
        /// </summary>
        public static readonly Guid IdValue = new Guid("5435d095-2628-4a54-972d-5f33918ed20f");
        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return !IoC.LanguageIsEnglish ? "Редактирование параметров оптимального управления" : "Edit the optimal control algorithm's parameters"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="args">The command parameter.</param>
        public override void Execute(object args)
        {
            // Parameters edited here go into AirControlProperties.Default, which the settings
            // handlers save and load.
            new AirControlParams {Owner = IoC.Shell.OwnerForDialogs}.ShowDialog();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }

    #endregion
}
