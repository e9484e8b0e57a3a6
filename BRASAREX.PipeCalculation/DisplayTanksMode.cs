namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения резервуаров.
    /// </summary>
    class DisplayTanksMode : PipeInputDataDisplayMode
    {
        #region Public interface

        /// <summary>
        /// Identifies this mode to the scene; it must stay unique and unchanged.
        /// </summary>
        public static readonly Guid ModeId = new Guid("cd701e25-dccb-46f2-9c2d-9b9099dc5b7d");

        public static readonly Guid ModeExclusiveTokenId = new Guid("b1a11f33-eb3d-4d9b-bb61-19933de68928");

        /// <summary>
        /// ID режима отображения, ответственного за индикаторы для узлов.
        /// Компонент, активирующий данный режим, должен позаботиться о том,
        /// чтобы он был доступен в меню отображения.
        /// </summary>
        public static readonly Guid RibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayTanksMode()
        {
            // Tank highlighting is drawn on nodes, so the node mode is switched on each time this
            // mode activates.
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(RibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water tanks" : "Резервуары с водой";

        public override string Description => IoC.LanguageIsEnglish ?
            "Highlights those end nodes which contain water tanks." :
            "Подсветка тех узлов, в которых расположены резервуары с водой.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodesId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// Highlights whole nodes instead of drawing a value.
        /// </summary>
        public override Boolean IsForIndicator => false;

        #endregion
    }
}
