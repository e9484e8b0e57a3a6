using System;
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Opens the rescue-team exit-time options dialog for the regulations service passed in.
    /// </summary>
    internal class CalculateGroupTravelTimeCommand : ShellCommandBase
    {
        private RegulationsService _rescuerService;

        public static readonly Guid IdValue = new Guid("ff235a91-431c-41d4-bc28-45a6db028b38");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get {
                if (!IoC.LanguageIsEnglish)
                    return "Опции вычисления времени выхода";
                return "Options measure exit time";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.EmergencyPlanId); }
        }

        /// <summary>
        /// With this constructor the service stays null, so Execute would throw.
        /// </summary>
        public CalculateGroupTravelTimeCommand()
        {
        }
        public CalculateGroupTravelTimeCommand(RegulationsService rescuerService)
        {
            _rescuerService = rescuerService;
        }

        public override void Execute(object args)
        {
            // Set before the form is built so the form opens with rescuers switched on.
            _rescuerService.Rescuers = true;
            var form = new MineRescueDepartmentOptionsForm(_rescuerService);
            form.Owner = IoC.Shell.OwnerForDialogs;
            // Modal; the base command runs only after the dialog closes.
            form.ShowDialog();
            base.Execute(args);
        }
    }
}
