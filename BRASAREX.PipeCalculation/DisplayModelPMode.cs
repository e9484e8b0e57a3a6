/*
 * Declares the output-data mode showing calculated water pressures at pipe joints; on activation
 * it also enables the rib end node mode so that the node indicators appear.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения модельных давлений.
    /// </summary>
    class DisplayModelPMode : PipeOutputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("ca50f4d2-55fc-4424-9d53-8a970eccc507");

        public static readonly Guid ModeExclusiveTokenId = new Guid("f4c7d44e-aaf2-4cc7-8de6-64ace27ac9bc");

        /// <summary>
        /// Same value as RibEndNodeModeId in DisplayNodeDescription and the other node-related
        /// modes; the constructor's handler passes it to Scene.EnableDisplayMode each time this
        /// mode is activated.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayModelPMode()
        {
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Pressures" : "Давления";

        public override string Description => IoC.LanguageIsEnglish ? 
            "Displays calculated water pressures in pipe joints." :
            "Отображение модельных давлений воды в узлах водопровода";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// True, consistent with the RibEndNodeIndicatorsId subcategory.
        /// </summary>
        public override Boolean IsForIndicator => true;
        #endregion
    }
}
