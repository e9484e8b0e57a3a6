using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Отображение направлений подхода горноспасателей </summary>
    internal class DisplayRescueRouteDirectionsMode : ErPlanDisplayMode
    {
        /// <summary>
        /// Parsed once into ModeId; the Id override returns it.
        /// </summary>
        private const string ModeIdStr = "eea2bb87-40b4-4e11-967c-0b7723b9d8c4";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary>
        /// Shown on start without the user turning it on.
        /// </summary>
        public override bool IsEnabledByDefault => true;

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Rescue parties' search path directions" : "Направления отрядов горноспасателей";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Displays the arrows that mark directions of the rescue parties' search paths." : "Включение или отключение отображения стрелок, указывающих направления подхода горноспасателей.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        /// <summary>
        /// This mode has its own exclusive token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("7574bb02-9b62-459e-a7b6-91b6c0014ad8");
    }
}
