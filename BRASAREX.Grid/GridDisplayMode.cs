using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Grid
{
    /// <summary>
    /// Scene visibility mode.
    /// </summary>
    internal class GridDisplayMode : NodesDisplayMode
    {
        /// <summary>
        /// Identificator of the mode.
        /// </summary>
        public static readonly Guid IdValue = new Guid(@"a11d1e69-b8b0-4616-9811-1b5ef06f7606");

        /// <summary>
        /// Mode exclusive group id.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid(@"3d598077-8869-41aa-b648-cfdaf00a254a");

        /// <summary>
        /// Gets if the mode should be enabled by default.
        /// </summary>
        public override bool IsEnabledByDefault => true;

        /// <summary>
        /// Mode identificator.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Name of the mode.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Grids" : "Сетки";

        /// <summary>
        /// Description of the mode.
        /// </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Displays all grids." : "Включение или отключение отображения сеток.";

        /// <summary>
        /// Name of the data type sub group.
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);

        /// <summary>
        /// Id of exclusive token.
        /// </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        /// Gets if the mode belongs to indicator subset.
        /// </summary>
        public override bool IsForIndicator => false;
    }
}
