/*
 * A ribbon mode tied to one rescue party. Applying it sets the shared ErPlan state to the
 * rescue-route view and to that party's id. Rename and delete each build a party command, execute
 * it and register the result; rename first needs an accepted dialog, and delete needs a Yes
 * answer. Rename then refreshes the mode, and delete then runs the base delete.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    class RescueRouteMode : BrasarexModeVM
    {
        public RescueRouteMode(RescueParty rescueParty, RibbonBrasarexTabVM parentVM) : base(parentVM)
        {
            // The guard keeps RescueParty non-null for the mode's whole life, because the display
            // name, the applied check and both commands read from it.
            if (rescueParty == null) throw new ArgumentNullException("rescueParty");
            RescueParty = rescueParty;
        }

        public RescueParty RescueParty { get; private set; }

        public override string DisplayName
        {
            get { return string.Format(IoC.LanguageIsEnglish ? "{0} (rescue route)" : "{0} (путь подхода)", RescueParty.DisplayName); }
        }

        public override bool IsApplied
        {
            // Both checks are needed because every party's mode sets the same RescueRoutes view,
            // so only the id tells them apart.
            get { return ErPlan.ViewMode == ErPlan.ViewModes.RescueRoutes && ErPlan.RescuePartyId == RescueParty.Id; }
        }

        protected override void ApplyInternal()
        {
            ErPlan.ViewMode = ErPlan.ViewModes.RescueRoutes;
            ErPlan.RescuePartyId = RescueParty.Id;
        }

        protected override bool CanRename() { return true; }
        protected override void RenameInternal()
        {
            var form = new RenameForm(RescueParty.DisplayName) { Owner = IoC.Shell.OwnerForDialogs };
            if (form.ShowDialog() == true)
            {
                var command = new RenameRescuePartyCommand(RescueParty, form.ResultName);
                command.Execute().Register();
                Refresh();
            }
        }

        protected override bool CanDelete() { return true; }
        protected override void DeleteInternal()
        {
            string question = string.Format(IoC.LanguageIsEnglish ? "Delete the rescue party '{0}' and all its routes?" : "Удалить отряд спасателей '{0}' и все пути подхода?", RescueParty.DisplayName);

            if (IoC.MessageBox.ShowAskMessage(question, false) != MessageBoxResult.Yes) return;
            var command = new DeleteRescuePartyCommand(RescueParty);
            command.Execute().Register();
            base.DeleteInternal();
        }
    }
}
