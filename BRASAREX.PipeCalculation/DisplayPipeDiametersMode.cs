/*
 * Declares an input-data indicator mode that shows the diameter of the pipe assigned to each rib;
 * it carries only identity, localized text and menu placement.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения диаметра трубы, соответствующей участку схемы.
    /// </summary>
    class DisplayPipeDiametersMode : PipeInputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("eff3c95a-8992-475e-9509-91a1d11c31ad");

        public static readonly Guid ModeExclusiveTokenId = new Guid("e2cba1c7-6e59-4043-a101-7e7629f5b905");

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Diameters" : "Диаметры";

        public override string Description => IoC.LanguageIsEnglish ? 
            "Displays pipe diameters." :
            "Отображение диаметра водопроводов.";

        /// <summary>
        /// This text is looked up through IoC.Language rather than chosen inline, unlike
        /// DisplayName and Description.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, like the other RibIndicatorsId modes.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
