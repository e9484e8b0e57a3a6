using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Режим экрана "Выделения газа концентрации" </summary>
    internal class DisplayGasEmissionConcentrationsMode : AccidentDisplayMode
    {
        #region DisplayModeBase

        /// <summary> Конструктор </summary>
        public DisplayGasEmissionConcentrationsMode()
        {
            // The emergency display mode is switched on together with this one; nothing here
            // switches it off on deactivation.
            OnActivation += (_, _) => IoC.Scene.EnableDisplayMode(DisplayEmergencyMode.ModeId);
        }

        /// <summary> Идентификатор режима </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Gas emission concentrations" : "Концентрация газа";

        /// <summary> Описание </summary>
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Highlights gas concentrations of gas emissions."
                : "Отображение концентраций газов мест газовыделений.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => true;

        #endregion

        #region Constants

        /// <summary>
        /// Parsed once into ModeId and ModeExclusiveTokenId below; the two values must stay
        /// distinct and stable.
        /// </summary>
        private const string ModeIdStr = "76212d57-4e95-4136-b24c-0f330ae19b77";
        private const string ModeExclusiveTokenIdStr = "4f46615a-e161-456c-be4f-c86cc86b2ef1";

        public static readonly Guid ModeId = new Guid(ModeIdStr);
        public static readonly Guid ModeExclusiveTokenId = new Guid(ModeExclusiveTokenIdStr);

        #endregion
    }
}
