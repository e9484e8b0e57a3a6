/*
 * Defines the legend display mode for nodes. It is on by default, is not tied to indicators, and
 * appears under the nodes sub-category. Its name and description are English or Russian text,
 * depending on the current language.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal class DisplayLegendMode : NodesDisplayMode
    {
        #region constants

        /// <summary>
        /// These fixed identifiers are exposed statically so other code can refer to this mode and
        /// its exclusive token without an instance. Changing either value changes what Id or
        /// ExclusiveTokenId report.
        /// </summary>
        public static readonly Guid ModeId = new Guid("2419e278-28a5-4eaf-8091-abd650509fb4");
        public static readonly Guid ModeExclusiveTokenId = new Guid("745df182-bbf4-47e3-af2f-fe7ce9e6df3e");

        #endregion

        #region NodesDisplayMode overrides

        public override bool IsEnabledByDefault => true;

        public override Guid Id => ModeId;

        public override string DisplayName => IoC.LanguageIsEnglish ? "List of symbols" : "Легенды";

        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Displays lists of symbols."
                : "Включение или отключение отображения легенд.";

        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);

        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        public override bool IsForIndicator => false;

        #endregion
    }
}
