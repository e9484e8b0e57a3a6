/*
 * Declares the input-data mode that shows a text description at each node; activating it also asks
 * the scene to enable the rib end node mode.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Режим отображения текстового описания узла.
    /// </summary>
    class DisplayNodeDescription : PipeInputDataDisplayMode
    {
        #region Public interface

        public static readonly Guid ModeId = new Guid("9784d130-dbce-4866-b576-a9812909e386");

        public static readonly Guid RibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public static readonly Guid ModeExclusiveTokenId = new Guid("e4ae8fc9-5cdb-45b6-baf0-6aa4d750b695");

        public DisplayNodeDescription()
        {
            // Subscribed once per instance; a second instance would add its own handler, and each
            // handler enables the same node mode.
            this.OnActivation += (o, e) => Scene.EnableDisplayMode(RibEndNodeModeId);
        }

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Description" : "Описание";

        public override string Description => IoC.LanguageIsEnglish ? "Displaying description by nodes." : "Вывод описания по узлам.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodesId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// False, in line with the plain RibEndNodesId subcategory that the other node-highlighting
        /// modes also use.
        /// </summary>
        public override Boolean IsForIndicator => false;
        #endregion
    }
}
