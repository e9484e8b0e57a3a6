using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Подсветка выработок, по которым распространяется дым </summary>
    internal class DisplaySmokeMovementRibsMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Parsed once into ModeId; the Id override returns it.
        /// </summary>
        private const string ModeIdStr = "981aae44-0679-4ffd-b8ac-6cb42ffe22ff";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Ribs with smoke movement" : "Выработки, по которым распространяется дым";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Highlights the airways with smoke movement" : "Подсветка выработок, по которым распространяется дым";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        /// <summary>
        /// Same token value as the impossible movement mode, so both share one exclusive token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("206031c3-af3f-465a-8afe-ab6acdc23502");
    }
}
