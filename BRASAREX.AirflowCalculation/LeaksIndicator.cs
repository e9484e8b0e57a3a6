/*
 * Computes leaks for a mine section as its intake airflow minus the share of fresh air that its
 * child sections receive, and shows the result under the leaks display mode. The parent's input Q
 * is refreshed first. Each child's recirculation and used-air fractions are recalculated and
 * stored before they are read.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    class LeaksIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue = new Guid("a698f939-0b94-421d-a6e1-76033e9a5ef4");
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Leakages" : "Утечки";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "Leaks" : "Утечки";

        public override double OrderIndex => 2;

        protected override Guid Quantityid => BRASAREX.WelmeRen.Common.AirQQuantity.IdValue;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayLeaksMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            return mineSection.ModelLeaks();
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            ((MineSectionIndicatorBase)new InputQIndicator()).Recalculate(mineSection, tokenId);
            var qIn = mineSection.ModelInputQ();
            var usedQ = 0.0;

            // ToList snapshots the child sections. For each child, the part of its intake that is
            // neither recirculated nor used air is added to usedQ.
            mineSection.ChildSections.ToList().ForEach(childSection =>
            {
                new RecirculationPercentIndicator().Recalculate(childSection, null);
                var recirculation = childSection.ModelRecirculation();

                new UsedAirPercentIndicator().Recalculate(childSection, null);
                var usedAir = childSection.ModelUsedAir();

                var childSectionQin = childSection.ModelInputQ();

                // E.g. a child with an intake of 60, recirculation 0.1 and used air 0.2 adds 60 ×
                // 0.7 = 42. With a second child adding 30, usedQ is 72, and an input of 100 gives
                // leaks of 28.
                usedQ += childSectionQin * (1 - (recirculation + usedAir));
            });

            var leaks = 0.0;

            // A section with no children reports zero leaks rather than its whole intake.
            if (mineSection.ChildSections.Any())
            {
                leaks = qIn - usedQ;
            }

            mineSection.SetModelLeaks(leaks);

            return leaks;
        }
    }
}
