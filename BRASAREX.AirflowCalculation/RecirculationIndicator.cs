/*
 * Shows the airflow volume that arrives through recirculation, computed as intake Q times the
 * recirculated fraction, under the recirculation display mode. Value multiplies the stored
 * fraction by the stored input Q. RecalculateInternal refreshes both values through
 * InputQIndicator and RecirculationPercentIndicator, which store their results on the section.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation
{
    class RecirculationIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue = new Guid("50670e8b-25a7-4797-b769-0fc941f0a82f");
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Recirculation" : "Рециркуляция";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "Cycle" : "Цикл";

        /// <summary>
        /// Sits between input Q at 1 and the recirculation percentage at 1.1.
        /// </summary>
        public override double OrderIndex => 1.09;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayRecirculationMode.IdValue);

        protected override Guid Quantityid => BRASAREX.WelmeRen.Common.AirQQuantity.IdValue;

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var inputQ = mineSection.ModelInputQ();
            var recirculation = mineSection.ModelRecirculation();

            return inputQ * recirculation;
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var inputQ = ((MineSectionIndicatorBase)new InputQIndicator()).Recalculate(mineSection, tokenId);
            // The percent indicator returns a percentage, so dividing by 100 restores the
            // fraction; e.g. an intake of 50 and 12.34 % give 50 × 0.1234 = 6.17.
            var recirculation = new RecirculationPercentIndicator().Recalculate(mineSection, tokenId) / 100.0;

            // The product is returned but not stored, and Value rebuilds it from the two stored
            // parts.
            return inputQ * recirculation;
        }
    }
}
