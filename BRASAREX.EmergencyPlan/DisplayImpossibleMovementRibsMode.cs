using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Подсветка выработок, по которым невозможно движение (с недопустимой температурой, задымлением при ликвидации аварии и др.) </summary>
    internal class DisplayImpossibleMovementRibsMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Parsed once into ModeId; the Id override returns it.
        /// </summary>
        private const string ModeIdStr = "f2307092-09da-4afe-b538-d3bac862b29c";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Ribs with impossible movement" : "Выработки, по которым невозможно движение";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Highlights the airways with impossible movement (unacceptable temperature, smoke with accident elimination, etc.)" : "Подсветка выработок, по которым невозможно движение (с недопустимой температурой, задымлением при ликвидации аварии и др.)";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        /// <summary>
        /// Same token value as the smoke movement mode, so these two modes share one exclusive
        /// token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("206031c3-af3f-465a-8afe-ab6acdc23502");
    }
}
