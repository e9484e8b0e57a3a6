/*
 * A ribbon mode that switches the shared ErPlan view mode to escapeways. It counts as applied
 * whenever ErPlan.ViewMode already holds that value, however it got there, and it cannot be
 * renamed or deleted.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class EscapewayMode: BrasarexModeVM
    {
        public EscapewayMode(RibbonBrasarexTabVM parentVM) : base(parentVM)
        { }

        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Escapeways" : "Эвакуационные выходы"; } }

        public override bool IsApplied { get { return ErPlan.ViewMode == ErPlan.ViewModes.Escapeways; } }

        protected override void ApplyInternal()
        {
            ErPlan.ViewMode = ErPlan.ViewModes.Escapeways;
        }

        protected override bool CanRename() { return false; }
        protected override bool CanDelete() { return false; }
    }
}
