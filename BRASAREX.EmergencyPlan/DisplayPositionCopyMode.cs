using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Режим, позволяющий включать и отключать дубликаты позиций </summary>
    public class DisplayPositionCopyMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Parsed once into ModeId, which is also the shell command id of the shortcut below.
        /// </summary>
        private const string ModeIdStr = "5a5c4b6f-73c4-44b0-b95e-29919e1009e9";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary>
        /// Duplicates are shown on start until turned off.
        /// </summary>
        public override bool IsEnabledByDefault => true;

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Duplicate positions" : "Дубликаты позиции";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Enable or disable the display of duplicate emergency response plan items." : "Включение или отключение отображения дубликатов позиций плана ликвидации аварий.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.NodesId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        /// <summary>
        /// Default two-key chord: D then P toggles the mode, through ModeId as the command id.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut {ShellCommandId = ModeId, FirstKey = Key.D, SecondKey = Key.P};
        }

        /// <summary>
        /// This mode has its own exclusive token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("6251988d-7d8a-4b48-8513-7e869208f025");
    }
}
