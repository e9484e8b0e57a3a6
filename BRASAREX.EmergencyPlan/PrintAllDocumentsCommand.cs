/*
 * Shell command that asks every position in the position list panel's view model to print its
 * attached documents, one after another, and then finishes through base.Execute.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class PrintAllDocumentsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("5832103c-204c-422e-98d0-d5ed5b5075d6");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Печать документов у всех позиций";
                return "Print all hazards' attached documents";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.EmergencyPlanId); }
        }

        public override void Execute(object args)
        {
            var viewmodel = PositionListPanel.Default.ViewModel;
            // With no view model the command returns early, and base.Execute is not called.
            if (viewmodel == null)
                return;

            foreach (var position in viewmodel.Positions)
                position.PrintDocumentCommand.Execute(null);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}
