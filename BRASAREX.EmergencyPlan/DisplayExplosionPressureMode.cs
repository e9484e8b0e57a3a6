/*
 * Defines the "Pressure" display mode that shows calculated post-explosion pressure on rib end
 * node indicators. When it is activated it also switches on a second display mode, known here only
 * by its id, so both are shown together.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Режим экрана "Давление при взрыве" </summary>
    internal class DisplayExplosionPressureMode : AccidentDisplayMode
    {
        #region DisplayModeBase

        /// <summary> Конструктор </summary>
        public DisplayExplosionPressureMode()
        {
            // Activation is one-way: the constructor adds no deactivation handler, so the mode
            // turned on here stays on after this mode is switched off.
            OnActivation += (o, e) => SceneDisplayModeBase.Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
        }

        /// <summary> Идентификатор режима </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Pressure" : "Давление";

        /// <summary> Описание </summary>
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Display of the calculated pressure after the explosion in the ribs."
                : "Отображение вычисленного давления после взрыва в выработках.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => true;

        #endregion

        #region Constants

        /// <summary>
        /// Every id string must be a valid GUID, because the static fields below parse them when
        /// the type is first used; a bad string would make the type initializer throw.
        /// </summary>
        private const string ModeIdStr = "82d357b9-e6df-4008-941c-6a0aefb69ffe";
        private const string ModeExclusiveTokenIdStr = "2f57c26c-2782-406a-948d-c1407f473bc4";
        private const string DisplayRibEndNodeModeIdStr = "f4817527-3139-4602-bbb9-9c95e3aede3c";

        public static readonly Guid ModeId = new Guid(ModeIdStr);
        public static readonly Guid ModeExclusiveTokenId = new Guid(ModeExclusiveTokenIdStr);
        /// <summary>
        /// Id of another display mode, held here as a plain value; it is enabled on activation in
        /// the constructor.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid(DisplayRibEndNodeModeIdStr);

        #endregion
    }
}
