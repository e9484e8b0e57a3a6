/*
 * Declares the output-data indicator mode for pressure drops along pipes; unlike the node-based
 * modes, it enables no other mode when activated.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения перепадов давления.
    /// </summary>
    class DisplayPipeDeltaPMode : PipeOutputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("853c69e7-daac-4d73-9035-b4c19130d564");

        public static readonly Guid ModeExclusiveTokenId = new Guid("6f656fa3-ef9a-46a3-ad16-a8496e0db6fc");

        public override Guid Id => ModeId;

        /// <summary>
        /// Both strings are re-evaluated on every read, so a change of IoC.LanguageIsEnglish shows
        /// up on the next query.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Delta pressures" : "Перепады давления";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays pressure drops in pipes." :
            "Отображение перепадов давления в водопроводах.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, matching the RibIndicatorsId subcategory.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
