/*
 * Prints the scheme area of the selected position through PrintPositionRibsTask, using the current
 * ErPlan view mode and rescue party. The command is available only while the ApplyingErPlanMode
 * display mode is on and the last selected shape resolves to a position.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PrintPositionAreaCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("e7166dd6-d07e-4914-9db7-a8d0a750e0f3");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Print hazard's schema area" : "Печать участка схемы, относящегося к позиции";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override bool CanExecute(object args)
        {
            if (!IoC.Scene.HasDisplayModeEnabled(ApplyingErPlanMode.ModeId)) return false;
            return SelectedPosition() != null;
        }

        /// <summary>
        /// Takes the last selected shape and maps a node to its main position via
        /// PositionProperties.MainPosition. The result is returned only when its item code is
        /// Position.CodeValue; shapes that are not nodes, and other item codes, give null.
        /// </summary>
        private INode SelectedPosition()
        {
            var shape = IoC.Scene.LastSelected;
            if (shape == null) return null;
            var node = shape as INode;
            if (node == null) return null;
            node = PositionProperties.MainPosition(node);
            return node.ItemCode != Position.CodeValue ? null : node;
        }

        public override void Execute(object args)
        {
            var position = SelectedPosition();
            // Checked again because Execute does not depend on CanExecute having run; this early
            // return also skips base.Execute.
            if (position == null) return;
            new PrintPositionRibsTask(position) { ViewMode = ErPlan.ViewMode, RescuePartyId = ErPlan.RescuePartyId }.Print();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
