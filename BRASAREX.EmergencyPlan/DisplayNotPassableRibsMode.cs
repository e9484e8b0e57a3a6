using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Подсветка тех выработок, которые помечены как непроходные или содержат непроходные объекты вроде глухих перемычек </summary>
    internal class DisplayNotPassableRibsMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Parsed once into ModeId; the Id override returns it.
        /// </summary>
        private const string ModeIdStr = "e21abb67-043f-4b5d-b04f-da68435ed260";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Impassable airways" : "Непроходные выработки";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Highlights the airways that are marked as impassable or contain impassable equipment." : "Подсветка тех выработок, которые помечены как непроходные или содержат непроходные объекты вроде глухих перемычек.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        /// <summary>
        /// This mode has its own exclusive token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");
    }
}
