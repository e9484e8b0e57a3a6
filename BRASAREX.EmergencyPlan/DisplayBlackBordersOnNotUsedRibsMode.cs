/*
 * Declares a display mode for the emergency-plan view: by its texts, it paints black borders on
 * airways that are not linked to any hazard position. The class only supplies identity, bilingual
 * texts, a subcategory, an exclusivity token and an indicator flag, and holds no drawing logic
 * itself.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class DisplayBlackBordersOnNotUsedRibsMode : ErPlanDisplayMode
    {
        public static readonly Guid ModeId = new Guid("23b617ec-ee9d-4e97-9a94-8f3d1719c2fe");
        /// <summary>
        /// Returned by ExclusiveTokenId; it is a separate Guid from ModeId, so the mode's identity
        /// and its exclusivity token can be compared independently.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("4ec78e13-0fd2-4e8f-9698-bdfc9027b662");

        public override Guid Id => ModeId;

        /// <summary>
        /// Read from IoC.LanguageIsEnglish on every access, so the text follows the current
        /// language without re-creating the mode.
        /// </summary>
        public override string DisplayName
            => IoC.LanguageIsEnglish
                ? "Black color on borders for unused airways"
                : "Черные границы неиспользуемых выработок";

        public override string Description
            => IoC.LanguageIsEnglish
                ? "Paints borders in the black color for those airways that are not marked as a hazard's location."
                : "Закраска границ в черный цвет у выработок, которые не связаны ни с одной позицией плана ликвидации аварий.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// False, so the mode is not flagged as an indicator mode.
        /// </summary>
        public override bool IsForIndicator => false;
    }
}
