/*
 * Asks the view model of the position list panel to show the positions that are dangerous for the
 * selected airway; the filtering itself happens in ShowDangerousPositions. When the panel has no
 * view model, the command does nothing and skips base.Execute.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Делает видимыми только позиции, которые потенциально отравят выработку во время пожара.
    /// </summary>
    internal class ShowDangerousPositionsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("b652a0c0-e407-4ad3-b02f-39723fa3f834");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? 
            "Display applicable hazards for the selected airway" : 
            "Отображение опасных позиций для выделенной выработки";

        public override string Description => IoC.LanguageIsEnglish ?
            "A hazard is applicable if its smoke can reach the selected airway going along airway directions." :
            "Опасными считаются те позиции-пожары, дым от которых мог попасть в текущую выработку. При этом считается, что направление движения воздуха совпадает с направлениями выработок.";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public override void Execute(object args)
        {
            var vm = PositionListPanel.Default.ViewModel;
            if (vm == null) return;
            // No airway is passed in, so the view model has to work out the current selection
            // itself.
            vm.ShowDangerousPositions();
            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => false;
    }
}
