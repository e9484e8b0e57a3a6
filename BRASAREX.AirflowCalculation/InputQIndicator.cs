/*
 * Column of intake airflow per mine section, shown under the input-Q display mode. Value reads the
 * stored model input quantity, while RecalculateInternal computes it, stores it on the section and
 * returns it, so any later read sees the new figure. The leakage-factor, leaks, recirculation and
 * used-air indicators run this recalculation first.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation
{
    class InputQIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue = new Guid("1c5b2eb3-0968-4685-b74b-e8c13f87f4a8");
        /// <summary>
        /// The same event id literal appears in every recalculating indicator here, so one event
        /// triggers all of them.
        /// </summary>
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Intake air quantities" : "Входящие расходы";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "Q in" : "Q вх";

        public override double OrderIndex => 1;

        protected override Guid Quantityid => BRASAREX.WelmeRen.Common.AirQQuantity.IdValue;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayInputQMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            return mineSection.ModelInputQ();
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var qIn = mineSection.CalculateInputQ();

            // Stored before returning because the leaks and leakage-factor indicators read
            // ModelInputQ after calling Recalculate instead of using its result.
            mineSection.SetModelInputQ(qIn);

            return qIn;
        }
    }
}
