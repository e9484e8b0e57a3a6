using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Режим экрана "Разрушенные перемычки" </summary>
    internal class DisplayDestroyedByExplosionBulkheadsMode : AccidentDisplayMode
    {
        #region DisplayModeBase

        /// <summary> Конструктор </summary>
        public DisplayDestroyedByExplosionBulkheadsMode()
        {
            // The bulkhead display mode is switched on so destroyed bulkheads can be highlighted
            // among them; it stays on after this mode is turned off.
            OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(DisplayBulkheadsMode.ModeId);
        }

        /// <summary> Идентификатор режима </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Destroyed bulkheads" : "Разрушенные перемычки";

        /// <summary> Описание </summary>
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Highlights those bulkheads that were destroyed by the results of the explosion simulation."
                : "Подсветка тех перемычек, которые были разрушены по результатам моделирования взрыва.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        #endregion

        #region Constants

        /// <summary>
        /// Parsed once into the public Guid fields below; changing one changes the mode's identity
        /// or its exclusive token.
        /// </summary>
        private const string ModeIdStr = "eab60286-8a41-4fc5-b8e8-fd6dee3797fe";
        private const string ModeExclusiveTokenIdStr = "437dcc70-d07b-4f59-b2c5-c526b276d31f";

        public static readonly Guid ModeId = new Guid(ModeIdStr);
        public static readonly Guid ModeExclusiveTokenId = new Guid(ModeExclusiveTokenIdStr);

        #endregion
    }
}
