namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения потребителей.
    /// </summary>
    class DisplayConsumersMode : PipeInputDataDisplayMode
    {
        #region Public interface

        /// <summary>
        /// Identifies this mode to the scene; it must stay unique and unchanged.
        /// </summary>
        public static readonly Guid ModeId = new Guid("64375e42-5985-4f7e-863c-e3d68c80fb9c");

        public static readonly Guid ModeExclusiveTokenId = new Guid("284e20f7-8650-4f4b-86ce-387c0db9c9b5");

        /// <summary>
        /// ID режима отображения, ответственного за индикаторы для узлов.
        /// Компонент, активирующий данный режим, должен позаботиться о том,
        /// чтобы он был доступен в меню отображения.
        /// </summary>
        public static readonly Guid RibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public DisplayConsumersMode()
        {
            // Highlighting a node needs the node mode to be on as well, so it is switched on each
            // time this mode activates. The handler is attached once per instance.
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(RibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Water consumers" : "Потребители воды";

        public override string Description => IoC.LanguageIsEnglish ?
            "Highlights those end nodes which contain water consumers." :
            "Подсветка тех узлов, в которых расположены потребители воды.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodesId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// Highlights whole nodes instead of drawing a value.
        /// </summary>
        public override Boolean IsForIndicator => false;

        #endregion
    }
}
