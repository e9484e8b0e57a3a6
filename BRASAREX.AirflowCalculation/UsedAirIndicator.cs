/*
 * Shows the volume of intake air that has already passed through other mine sections, computed as
 * input Q times the stored used-air fraction, under the used-air display mode. RecalculateInternal
 * refreshes both parts through InputQIndicator and UsedAirPercentIndicator, which store them on
 * the section, so Value can rebuild the product later.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation
{
    class UsedAirIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue = new Guid("509a5ab2-f71e-4c16-88d9-b263fd9f836b");
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Used air" : "Использованный воздух";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "Used" : "Исп";

        /// <summary>
        /// Sits between the recirculation percentage at 1.1 and the used-air percentage at 1.2.
        /// </summary>
        public override double OrderIndex => 1.19;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayUsedAirMode.IdValue);

        protected override Guid Quantityid => BRASAREX.WelmeRen.Common.AirQQuantity.IdValue;

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var inputQ = mineSection.ModelInputQ();
            var usedAir = mineSection.ModelUsedAir();

            return inputQ * usedAir;
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var inputQ = ((MineSectionIndicatorBase)new InputQIndicator()).Recalculate(mineSection, tokenId);
            // UsedAirPercentIndicator returns a percentage, and dividing by 100 restores the
            // fraction; e.g. an intake of 80 at 25 % gives 20.
            var usedAir = new UsedAirPercentIndicator().Recalculate(mineSection, tokenId) / 100.0;

            // Only the two parts are stored; the product itself is returned, not saved.
            return inputQ * usedAir;
        }
    }
}
