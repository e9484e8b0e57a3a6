using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary> Режим экрана "Распределение концентрации ГВС" </summary>
    internal class DisplayRibGasConcentrationGradientMode : AccidentDisplayMode, ISceneGradientDisplayMode
    {
        /// <summary>
        /// Parsed once from ModeIdStr; the Id override returns this value, so the string must stay
        /// stable for the mode to be found again.
        /// </summary>
        public static readonly Guid ModeId = new Guid(ModeIdStr);

        /// <summary> Конструктор </summary>
        public DisplayRibGasConcentrationGradientMode()
        {
            // The gas concentration panel is tied to the mode's lifetime: added when the mode
            // turns on, removed when it turns off.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(GasConcentrationPanel.Default);
            // Removal is by the shared Default panel's Id, so that Id must stay fixed while the
            // mode is active.
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(GasConcentrationPanel.Default.Id);
        }

        #region Implementation of IDisplayScene

        /// <summary> Идентификатор </summary>
        public override Guid Id => ModeId;

        /// <summary> Отображаемое имя </summary>
        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Gas concentration distribution" : "Распределение концентраций газов";

        /// <summary> Описание </summary>
        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Paints the airways in such colors that denote the gas concentrations inside."
                : "Отображение концентрации газа в выработках путем закраски в соответствующие цвета.";

        /// <summary> Имя подкатегории </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibsId);

        /// <summary> Идентификатор exclusive-токена </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary> Флаг-признак применимости режима к текущему индикатору. </summary>
        public override bool IsForIndicator => false;

        #region Implementation of ISceneGradientDisplayMode

        /// <summary> Максимальное значение градиента </summary>
        public double? GradiantMaxValue => IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue,
            GasEmissionGradientOptions.Default.MaxGasConcentration, true);

        /// <summary> Минимальное значение градиента </summary>
        public double? GradiantMinValue => IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue,
            GasEmissionGradientOptions.Default.MinGasConcentration, true);

        /// <summary> Цветовая схема градиента </summary>
        public int GradientColorSchema => GasEmissionGradientOptions.Default.GasConcentrationColorSchema;

        /// <summary> Приоритет в таблице работающих режимов </summary>
        public double Priority => 1;

        /// <summary> Единица измерения </summary>
        public string UnitOfMeasure => IoC.UnitStr(GasConcentrationQuantity.IdValue);

        /// <summary> Идентификатор exclusive-токена </summary>
        public static readonly Guid ModeExclusiveTokenId =
            new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        #endregion

        #endregion

        #region Constants

        /// <summary>
        /// This value identifies the mode; its exclusive token is the same value used by the
        /// pressure gradient mode, so both modes share one token.
        /// </summary>
        private const string ModeIdStr = "e0a9c3b6-65eb-4fa0-a94f-532bac4aa0ee";

        #endregion
    }
}
