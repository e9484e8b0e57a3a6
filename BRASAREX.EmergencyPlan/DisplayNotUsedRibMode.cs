/*
 * Declares a display mode that toggles whether airways not linked to any hazard position are
 * shown. It supplies identity, bilingual texts, the ribs subcategory and an exclusivity token, and
 * adds two flags beyond the black-borders mode.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class DisplayNotUsedRibMode : ErPlanDisplayMode
    {
        public static readonly Guid ModeId = new Guid("7b94740b-fc99-40ad-bad4-b16ea3cd47ba");
        public static readonly Guid ModeExclusiveTokenId = new Guid("cf66002e-484f-4ae0-9983-6ec2cfbfaf2e");

        /// <summary>
        /// Overridden to true, so this mode starts switched on, unlike the black-borders mode,
        /// which does not override this flag.
        /// </summary>
        public override bool IsEnabledByDefault => true;

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish
            ? "Unused airways"
            : "Неиспользуемые выработки";

        public override string Description => IoC.LanguageIsEnglish
            ? "Displays the airways that are not used as a hazard's location."
            : "Включение или отключение отображения тех выработок, которые не связаны ни с одной позицией плана ликвидации аварий.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;

        /// <summary>
        /// True, so the mode is also offered when the minimal display is used.
        /// </summary>
        public override bool IsEnabledForMinimalDisplay => true;
    }
}
