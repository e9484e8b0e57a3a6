/*
 * Rib-item indicator that labels water reducers with their hydraulic resistance, in the pipe
 * hydraulic resistance quantity. IsApplicable limits it to items whose template has the water
 * reducer property. IsDisplayed shows it only on items carrying this id. Value reads the
 * resistance from RibItemProperties.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Показывает текущее значение сопротивления на редукторе.
	/// </summary>
	internal class WaterReducerResistanceIndicator : RibItemQuantityIndicator
    {
        /// <summary>
        /// Instance field. IsDisplayed looks it up in the item's own indicator set.
        /// </summary>
        public readonly Guid IdValue = new Guid("ebf44b76-0667-4d45-b2de-e9c40c344a37");

        #region Protected Members

        public sealed override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Unlike the two pressure indicators, this uses the hydraulic resistance quantity, not the
        /// pressure quantity.
        /// </summary>
        public sealed override Guid QuantityId { get { return PipeHydraulicRQuantity.IdValue; } }

        public sealed override string DisplayName { get { return IoC.LanguageIsEnglish ? "Resistance" : "Сопротивление"; } }

        public sealed override string GroupName { get { return IoC.LanguageIsEnglish ? "Pipes" : "Водопровод"; } }

        public sealed override double GroupIndex { get { return 1; } }

        /// <summary>
        /// Last in group 1, after output pressure (1) and pressure drop (2).
        /// </summary>
        public sealed override double OrderIndex { get { return 3; } }

        public sealed override string ShortDisplayName { get { return "R"; } }

        /// <summary>
        /// Индикатор сопротивления отображается только для регуляторов.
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
            // No display mode switches this on for all reducers. Only items that carry this id
            // show it.
            return ribItem.HasIndicator(IdValue);
        }


        /// <summary>
        /// Возвращает значение сопротивления.
        /// </summary>
        /// <param name="ribItem">Редуктор водоснабжения.</param>
        /// <returns>Сопротивление редуктора.</returns>
        public override object Value(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");
            // Value does not repeat the reducer check from IsApplicable. Any non-null item is
            // passed on.
            return RibItemProperties.WaterReducerResistance(ribItem);
        }

        #endregion
    }
}
