using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Режим «Аварии».
    /// </summary>
    public class DisplayEmergencyMode : RibItemsDisplayMode
    {
        /// <summary>
        /// Ид.
        /// </summary>
        public static readonly Guid ModeId = new Guid("ae402996-a4e3-4e23-8f7f-d63a57a0cf1e");

        /// <summary>
        /// Важно для сохранения и загрузки установок отображения!
        /// </summary>
        private static readonly Guid ModeExclusiveTokenId = new Guid("48043d46-ab9f-4ceb-a7c3-3905014c2e02");

        /// <inheritdoc />
        public override bool IsEnabledByDefault => true;

        /// <inheritdoc />
        public override Guid Id { get { return ModeId; } }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Emergencies" : "Аварии";

        /// <inheritdoc />
        public override string Description =>
IoC.LanguageIsEnglish
                ? "Enabling or disabling the display of «Emergencies» objects at ribs."
                : "Включение или отключение отображения объектов раздела «Аварии» на выработках.";

        /// <inheritdoc />
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <inheritdoc />
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <inheritdoc />
        public override bool IsForIndicator => false;
    }
}
