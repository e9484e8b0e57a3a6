/*
 * Declares an input-data indicator mode that shows the water flow each consumer requires; it is
 * filed under the RibItemIndicatorsId subcategory and enables no other mode.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения требуемых расходов воды потребителей.
    /// </summary>
    class DisplayWaterFlowDemandsMode : PipeInputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("780e59f3-ac23-4503-8cf9-8663915f5952");

        public static readonly Guid ModeExclusiveTokenId = new Guid("30786ec3-5490-4652-b39c-7d6eff40abd6");

        public override Guid Id => ModeId;

        /// <summary>
        /// Localized names are chosen on each read from IoC.LanguageIsEnglish, falling back to the
        /// Russian text otherwise.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Water flow demands" : "Требуемые расходы воды";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays water flow demands for consumers.":
            "Отображение требуемых расходов воды у потребителей.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, matching the item indicator subcategory.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
