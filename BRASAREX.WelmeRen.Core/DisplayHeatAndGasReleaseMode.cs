using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Режим «Тепло-и-газовыделение».
    /// </summary>
    public class DisplayHeatAndGasReleaseMode : RibItemsDisplayMode
    {
        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("94fc460a-9def-4cea-ab24-416cd27598d9");

        /// <summary>
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("3e83ff0b-6ca2-487d-8dd1-4f6731a0ac7b");

        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <inheritdoc />
        public override Guid Id { get { return ModeId; } }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Sources of Heat and Gas" : "Тепло- и газовыделение";

        /// <inheritdoc />
        public override string Description =>
IoC.LanguageIsEnglish
                ? "Enabling or disabling the display of «Heat and gas emission» objects at ribs."
                : "Включение или отключение отображения объектов раздела «Тепло- и газовыделение» на выработках.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }
}
