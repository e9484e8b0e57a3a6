/*
 * Computes a leakage factor for each mine section from its intake airflow and its leaks, stores
 * it, and shows it under the leakage-factor display mode. A recalculation first refreshes the
 * input-Q and leaks indicators on the same section and then reads their stored results, so the
 * factor always uses values from this pass.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation
{
    class LeakageFactorIndicator : MineSectionIndicatorBase
    {
        public static readonly Guid IdValue = new Guid("7b855bea-461a-472e-b6ed-75bc98a1c4d7");
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Leakage factors" : "Коэффициенты утечек";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "K leaks" : "K утеч";

        public override double OrderIndex => 3;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayLeakageFactorMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            return mineSection.ModelLeakageFactor();
        }

        public override string ValueStr(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var value = Value(mineSection);

            // Shows up to three decimals, e.g. 1.23456 appears as 1.235, and the decimal separator
            // follows the current culture.
            return value?.ToString("0.###") ?? "";
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            ((MineSectionIndicatorBase)new InputQIndicator()).Recalculate(mineSection, tokenId);

            var modelInputQ = mineSection.ModelInputQ();

            ((MineSectionIndicatorBase)new LeaksIndicator()).Recalculate(mineSection, tokenId);

            var leaks = mineSection.ModelLeaks();

            // The factor stays 1 unless both input and leaks are positive and leaks are below
            // input; zero or negative leaks therefore also give 1. This keeps the divisor positive
            // and the result at least 1, which SetModelLeakageFactor requires.
            var leakageK = 1.0;

            if (modelInputQ > 0 && leaks > 0 && modelInputQ > leaks)
            {
                // E.g. an input of 100 with leaks of 20 gives 100 / 80 = 1.25.
                leakageK = modelInputQ / (modelInputQ - leaks);
            }

            mineSection.SetModelLeakageFactor(leakageK);

            return leakageK;
        }
    }
}
