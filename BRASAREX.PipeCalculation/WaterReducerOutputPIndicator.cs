/*
 * Rib-item indicator that labels water reducers with their output pressure, in the pipe pressure
 * quantity. IsApplicable limits it to items whose template has the water reducer property.
 * IsDisplayed shows it on every reducer while its display mode is on, and otherwise only on items
 * carrying this id. Value reads the pressure from RibItemProperties.
 */
using System;
using BRASAREX.PipeProperties;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Показывает текущее значение выходного давления на редукторе.
	/// </summary>
	internal class WaterReducerOutputPIndicator : RibItemQuantityIndicator
    {
        /// <summary>
        /// Instance field. IsDisplayed looks it up in the item's own indicator set.
        /// </summary>
        public readonly Guid IdValue = new Guid("7ab3a7ab-5e6d-4c59-afa2-227ff4e86e6a");

        #region Protected Members

        public sealed override Guid Id { get { return IdValue; } }

        public sealed override Guid QuantityId { get { return PipePressureQuantity.IdValue; } }

        public sealed override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Output pressure" : "Выходное давление"; }
        }

        public sealed override string GroupName { get { return IoC.LanguageIsEnglish ? "Pipes" : "Водопровод"; } }

        public sealed override double GroupIndex { get { return 1; } }

        /// <summary>
        /// First in group 1, ahead of the pressure drop (2) and resistance (3).
        /// </summary>
        public sealed override double OrderIndex { get { return 1; } }

        public sealed override string ShortDisplayName { get { return "P"; } }

        /// <summary>
        /// Индикатор выходного давления отображается только для регуляторов.
        /// </summary>
        /// <param name="ribItem">Редуктор водоснабжения.</param>
        /// <returns>Запрос приложим к редукторам водоснабжения.</returns>
        public sealed override bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Assumes the item has a template. The reducer property alone decides whether the
            // indicator applies.
            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty);
        }

        public sealed override bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // This is the only reducer indicator in this group that a display mode can switch on
            // for all reducers at once.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayWaterReducersOutputPMode.ModeId))
                return true;
            return ribItem.HasIndicator(IdValue);
        }


        /// <summary>
        /// Возвращает значение выходного давления.
        /// </summary>
        /// <param name="ribItem">Редуктор водоснабжения.</param>
        /// <returns>Выходное давление регулятора.</returns>
        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Value does not repeat the reducer check from IsApplicable. Any non-null item is
            // passed on.
            return RibItemProperties.WaterReducerOutputPressure(ribItem);
        }

        #endregion
    }
}
