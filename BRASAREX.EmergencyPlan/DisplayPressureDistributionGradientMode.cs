using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Режим экрана "Распределение давления" </summary>
    internal class DisplayPressureDistributionGradientMode : AccidentDisplayMode, ISceneGradientDisplayMode
    {
        /// <summary>
        /// Parsed once at type load from ModeIdStr; this value is what the Id override returns, so
        /// the string must stay stable for the mode to be found again.
        /// </summary>
        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary> Конструктор </summary>
        public DisplayPressureDistributionGradientMode()
        {
            // The pressure panel is added when the mode turns on and removed by the same Default
            // instance's Id when it turns off, so only one shared panel is ever shown.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(PressureDistributionPanel.Default);
            // Removal goes by Id rather than by instance, so the panel's Id must not change
            // between activation and deactivation.
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(PressureDistributionPanel.Default.Id);
        }

        #region Implementation of IDisplayScene

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Pressure distribution" : "Распределение давления";

        /// <summary> Описание </summary>
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Displaying the model pressure after the explosion in the ribs by painting them in the appropriate colors."
                : "Отображение модельного давления после взрыва в выработках путём их закраски в соответствующие цвета.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        #region Implementation of ISceneGradientDisplayMode

        /// <summary> Максимальное значение градиента </summary>
        public double? GradiantMaxValue => IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue,
            ExplosionPressureGradientOptions.Default.MaxPressure, true);

        /// <summary> Минимальное значение градиента </summary>
        public double? GradiantMinValue => IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue,
            ExplosionPressureGradientOptions.Default.MinPressure, true);

        /// <summary> Цветовая схема градиента </summary>
        public int GradientColorSchema => ExplosionPressureGradientOptions.Default.ColorSchema;

        /// <summary> Приоритет в таблице работающих режимов </summary>
        public double Priority => 1;

        /// <summary> Единица измерения </summary>
        public string UnitOfMeasure => IoC.UnitStr(ExplosionPressureQuantity.IdValue);

        /// <summary> Идентификатор exclusive-токена </summary>
        public static readonly Guid ModeExclusiveTokenId =
            new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        #endregion

        #endregion

        #region Constants

        /// <summary>
        /// Changing this string gives the mode a new identity.
        /// </summary>
        private const string ModeIdStr = "693aaa8d-739c-4d14-bb4a-f3dfa224b48a";

        #endregion
    }
}
