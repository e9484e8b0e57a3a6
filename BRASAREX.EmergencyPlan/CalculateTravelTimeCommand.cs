/*
 * Shell command that opens the modal dialog of options for computing exit time, owned by the
 * shell's dialog owner. It calls base.Execute only after the user closes that dialog.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Вызов формы опций вычисления времени выхода.
    /// </summary>
    internal class CalculateTravelTimeCommand : ShellCommandBase
    {
        private RegulationsService _rescuerService;

        /// <summary>
        /// Fixed identifier returned by Id, so the shell can find this command by a stable key.
        /// </summary>
        public static readonly Guid IdValue = new Guid("2da5cc89-968b-4a6a-8d70-9262e4fa889d");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Опции вычисления времени выхода"
            : "Options measure exit time";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public CalculateTravelTimeCommand() { }

        /// <summary>
        /// Stores the given service in _rescuerService and does nothing else.
        /// </summary>
        public CalculateTravelTimeCommand(RegulationsService rescuerService)
        {
            _rescuerService = rescuerService;
        }

        public override void Execute(object args)
        {
            // A new form is built on every call, so no dialog state carries over between runs.
            var transportationForm = new RegulationsForm { Owner = IoC.Shell.OwnerForDialogs };
            transportationForm.ShowDialog();

            base.Execute(args);
        }
    }
}
