/*
 * Describes the display mode that toggles inner vertices of airways, shown under the ribs
 * sub-category with its own fixed Id and exclusive token, which the settings are saved and loaded
 * by.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// IsEnabledByDefault is not overridden here, so whether the mode starts on comes from the base
    /// class.
    /// </summary>
    public class DisplayRibInnerNodesMode : AirwaysDisplayMode
    {
        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("c61c3086-86cd-4905-a570-fc7a3361fc16");

        /// <summary>
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("caeb0173-cf6f-4ef6-b3c5-c85b5a4d2fc0");

        /// <inheritdoc />
        public override Guid Id { get { return ModeId; } }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Vertices" : "Внутренние вершины";

        /// <inheritdoc />
        public override string Description =>
IoC.LanguageIsEnglish
                ? "Displays airways' vertices."
                : "Отображение внутренних вершин у выработок.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }
}
