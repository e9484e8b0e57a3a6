/*
 * Declares an input-data indicator mode that shows the output pressure set on water reducers; like
 * DisplayWaterFlowDemandsMode, it sits under RibItemIndicatorsId.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения выходного давления на редукторах.
    /// </summary>
    class DisplayWaterReducersOutputPMode : PipeInputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("d3360182-3e18-41f2-ad4b-0226671d9d9a");

        public static readonly Guid ModeExclusiveTokenId = new Guid("b79272a2-0adf-4e27-9e8a-aec54c37c913");

        public override Guid Id => ModeId;

        /// <summary>
        /// The English or Russian label is picked on each read of the property, based on
        /// IoC.LanguageIsEnglish.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Water reducers output pressure" : "Выходное давление на редукторах";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays output pressure for water reducers." :
            "Отображение выходного давления на редукционных клапанах.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, matching the item indicator subcategory.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
