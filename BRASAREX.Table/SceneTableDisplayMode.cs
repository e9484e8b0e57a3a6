/*
 * Describes a table display mode in the nodes group, enabled by default and not used for the
 * indicator, with fixed identifiers and texts chosen by the current language.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Table
{
    class SceneTableDisplayMode : NodesDisplayMode
    {
        public static readonly Guid IdValue = new Guid("11dcbd64-cc1a-49c8-8759-4ab41cdda3de");

        public static readonly Guid ModeExclusiveTokenId = new Guid("81be48e8-5b1a-4fe9-bfeb-180cdf87895c");

        /// <summary>
        /// Returns the static token id, so every instance reports the same value.
        /// </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsEnabledByDefault => true;

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.Language.Text(CommonUITextModule.TablesId);

        /// <summary>
        /// Unlike DisplayName, the description uses inline literals chosen by the English flag
        /// rather than a localized text lookup.
        /// </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Displays all tables." : "Включение или отключение отображения таблиц.";

        public override bool IsForIndicator => false;

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);
    }
}
