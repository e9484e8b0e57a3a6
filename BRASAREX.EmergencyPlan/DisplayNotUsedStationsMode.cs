using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Подсветка неиспользуемых замерных станций </summary>
    internal class DisplayNotUsedStationsMode : ErPlanDisplayMode
    {
        private const string ModeIdStr = "bee124d3-fa28-402b-b315-c721f62764f9";
        /// <summary>
        /// Must match the Id of the measuring station display mode, which is enabled on activation.
        /// </summary>
        private const string DisplayMeasuringStationModeIdStr = "1388c305-323e-42cb-b0a7-8f5bead06b80";

        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary>
        /// Shown on start without the user turning it on.
        /// </summary>
        public override bool IsEnabledByDefault => true;

        /// <summary> Конструктор </summary>
        public DisplayNotUsedStationsMode()
        {
            // Unused stations are highlighted on top of the station display, so that mode is
            // enabled too and is not disabled on deactivation.
            OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(StationModeId);
        }

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Unused measuring stations" : "Неиспользуемые замерные станции";

        /// <summary> Описание </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Displays measuring stations that do not participate in the emergency response plan." : "Отображение замерных станций, которые не используются в плане ликвидации аварий.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        public static readonly Guid ModeExclusiveTokenId = new Guid("20e14b89-c30c-4384-89b3-6a5ba8a8eb81");

        /// <summary>
        /// Built from the measuring station mode's Id string; it is not this mode's own Id.
        /// </summary>
        public static readonly Guid StationModeId = new Guid(DisplayMeasuringStationModeIdStr);
    }
}
