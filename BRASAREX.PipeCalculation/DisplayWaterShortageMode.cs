/*
 * Declares the output-data mode that highlights consumers lacking water; although it shows
 * results, it is a highlight rather than an indicator, and it enables the rib end node mode when
 * activated.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения дефицита воды на потребителях.
    /// </summary>
    class DisplayWaterShortageMode : PipeOutputDataDisplayMode
    {
        #region Public interface 

        public static readonly Guid ModeId = new Guid("4590245c-4cc3-477a-9d23-942196b2b306");

        public static readonly Guid ModeExclusiveTokenId = new Guid("753dbdc0-6cc5-4433-9ee2-98ae293814f3");

        /// <summary>
        /// Same value as the node mode ids in the other node-related modes; the activation handler
        /// passes it to Scene.EnableDisplayMode.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayWaterShortageMode()
        {
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water shortage" : "Дефицит воды";

        public override string Description => IoC.LanguageIsEnglish ?
            "Highlights consumers that have water shortage." :
            "Подсветка потребителей с дефицитом воды.";

        /// <summary>
        /// Uses RibEndNodesId, the same subcategory as the input-side consumer and tank modes.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodesId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override Boolean IsForIndicator => false;
        #endregion
    }
}
