/*
 * Declares an input-data mode that fills ribs with the colors tied to their pipe types; it colors
 * whole ribs rather than acting as an indicator, and it triggers no other mode on activation.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения внутреннего цвета выработок согласно типам труб в них.
    /// </summary>
    class DisplayPipeTypeColorInsideMode : PipeInputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("acb67c33-e232-4624-960a-d5eb7ce8f597");

        public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Pipe type's color inside" : "Цвет типа трубы внутри";

        public override string Description => IoC.LanguageIsEnglish ? 
            "Paints airways in the colors of their pipe types." :
            "Внутренняя закраска выработок в цвета, ассоциированные с типами труб.";

        /// <summary>
        /// Placed under the plain RibsId subcategory, which fits IsForIndicator being false below.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary>
        /// This token value is unique among the modes in these files.
        /// </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override Boolean IsForIndicator => false;

        #endregion
    }
}
