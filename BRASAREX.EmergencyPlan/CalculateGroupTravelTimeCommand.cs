/*
 * Shell command, listed under the emergency-plan category, that shows the regulations form modally
 * over the shell window and then finishes through the base Execute; its caption is Russian unless
 * the interface language is English.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Opens the rescue-team exit-time options dialog (the regulations form).
    /// </summary>
    internal class CalculateGroupTravelTimeCommand : ShellCommandBase
    {
        /// <summary>
        /// Set only by the second constructor; the parameterless one leaves it null.
        /// </summary>
        private RegulationsService _rescuerService;

        /// <summary>
        /// Fixed identifier returned by Id; anything keyed on this id keeps matching only while it
        /// stays unchanged.
        /// </summary>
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

        public CalculateGroupTravelTimeCommand()
        {
        }
        public CalculateGroupTravelTimeCommand(RegulationsService rescuerService)
        {
            _rescuerService = rescuerService;
        }

        public override void Execute(object args)
        {
            // The rescue department's options stand in the regulations form.
            var form = new RegulationsForm();
            form.Owner = IoC.Shell.OwnerForDialogs;
            // ShowDialog blocks until the form closes, so base.Execute runs only afterwards.
            form.ShowDialog();
            base.Execute(args);
        }
    }
}
