/*
 * Rib-item indicator that labels water reducers with their pressure drop, in the pipe pressure
 * quantity. IsApplicable limits it to items whose template has the water reducer property.
 * IsDisplayed shows it only on items carrying this id. Value asks RibItemProperties to calculate
 * the drop.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Показывает текущее значение перепада давления на редукторе.
	/// </summary>
	internal class WaterReducerDeltaPIndicator : RibItemQuantityIndicator
    {
        /// <summary>
        /// Instance field. IsDisplayed looks it up in the item's own indicator set.
        /// </summary>
        public readonly Guid IdValue = new Guid("e7952094-67f5-461d-990a-1e2a3d0ac382");

        #region Protected Members

        public sealed override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Uses the same quantity id as WaterReducerOutputPIndicator.
        /// </summary>
        public sealed override Guid QuantityId { get { return PipePressureQuantity.IdValue; } }

        public sealed override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Delta pressure" : "Перепад давления"; }
        }

        public sealed override string GroupName { get { return IoC.LanguageIsEnglish ? "Pipes" : "Водопровод"; } }

        public sealed override double GroupIndex { get { return 1; } }

        /// <summary>
        /// Within group 1, output pressure is 1, this drop is 2 and resistance is 3.
        /// </summary>
        public sealed override double OrderIndex { get { return 2; } }

        public sealed override string ShortDisplayName { get { return "dP"; } }

        /// <summary>
        /// Индикатор перепада давления на регуляторах отображается только для регуляторов.
        /// </summary>
        /// <param name="ribItem">Редуктор водоснабжения.</param>
        /// <returns>Запрос приложим к редукторам водоснабжения.</returns>
        public sealed override bool IsApplicable(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Assumes the item has a template. The template's reducer property alone decides
            // whether the indicator applies.
            return ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty);
        }

        public sealed override bool IsDisplayed(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // No display mode turns this on for all reducers, unlike the output-pressure
            // indicator. Only items that carry this id show it.
            return ribItem.HasIndicator(IdValue);
        }


        /// <summary>
        /// Возвращает значение перепада давления.
        /// </summary>
        /// <param name="ribItem">Редуктор водоснабжения.</param>
        /// <returns>Перепад давления на редукторе.</returns>
        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Value does not repeat the reducer check from IsApplicable. Any non-null item is
            // passed on to the calculation.
            return RibItemProperties.CalculateWaterReducerDeltaP(ribItem);
        }

        #endregion
    }
}
