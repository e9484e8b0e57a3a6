/*
 * Describes the plan display mode for water pipes and air ducts. Its two fixed GUIDs are what
 * other code matches on. The air-duct valve and duct-connector templates use ModeId as their
 * creation mode, and they stay hidden unless the scene has this mode enabled.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    /// <summary>Режим отображения. Водопроводы и воздухопроводы.</summary>
    class DisplayPipesAndDuctsMode : ErPlanDisplayMode
    {
        public static readonly Guid ModeId =
            new Guid("92a4b9f5-cf02-4537-a2f6-7797282a8f93");

        /// <summary>
        /// Returned as ExclusiveTokenId and kept separate from ModeId.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId =
            new Guid("a19c6ad1-2a0d-49a9-bdec-f7f4e1346d4b");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Water pipes and air ducts"
            : "Водопроводы и воздухопроводы";

        public override string Description => "Отображение путей прокладки воздуховодов и водопроводов на выработках.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;
    }
}
