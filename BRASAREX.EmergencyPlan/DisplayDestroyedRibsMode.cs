using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Подсветка сгоревших выработок </summary>
    internal class DisplayDestroyedRibsMode : FanInputDataCategoryDisplayMode

    {
        /// <summary>
        /// Parsed once into ModeId; the Id override returns it.
        /// </summary>
        private const string ModeIdStr = "21413369-3a73-4c15-ae25-237d9d0754fd";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Destroyed ribs" : "Погашенные выработки";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Highlights the airways that are marked as destroyed." : "Подсветка тех выработок, которые помечены как погашенные.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        /// <summary>
        /// This mode has its own exclusive token, separate from the other airway highlight modes.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("dea955aa-976e-4463-9bd7-9690e681b59c");
    }
}
