/*
 * Declares an output-data indicator mode for pressure drops caused by hydraulic resistance alone,
 * leaving pump pressure out; it shares the RibIndicatorsId subcategory with DisplayPipeDeltaPMode
 * but has its own Id and token.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения падения давления без давления насосов.
    /// </summary>
    class DisplayPressureNaturalMode : PipeOutputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("e8917019-c2b3-4963-b529-bf7117018930");

        public static readonly Guid ModeExclusiveTokenId = new Guid("85866e37-3096-4941-9097-1d7c01719cf1");

        public override Guid Id => ModeId;

        /// <summary>
        /// The Russian or English text is picked on each read from IoC.LanguageIsEnglish.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Pressure drop" : "Падение давления";

        public override string Description => IoC.LanguageIsEnglish ?
            "Displays pressure drops in pipes.":
            "Отображение перепадов давления в водопроводах, за счет гидравлического сопротивления (без давления насосов)";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, as for the other pipe indicator modes.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
