/*
 * Computes, for each mine section, the fraction of its intake that is used air from other sections
 * by running MineSectionQCalculation with the used-air property. It stores that fraction on the
 * section and displays it as a whole percentage. UsedAirIndicator and LeaksIndicator call this
 * recalculation to refresh the stored fraction before reading it.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    class UsedAirPercentIndicator : MineSectionIndicatorBase
    {
        public static readonly Guid IdValue = new Guid("9e7f8584-474f-4490-b118-d38c5581293e");
        public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

        public override Guid Id => IdValue;

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return ModelQCalculationCompletedEventId;
            }
        }

        public override string DisplayName => IoC.LanguageIsEnglish ? "Used air (%)" : "Использованный воздух (%)";

        public override string ColumnHeader => IoC.LanguageIsEnglish ? "Used %" : "Исп %";

        public override double OrderIndex => 1.2;

        public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayUsedAirPercentMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            return mineSection.ModelUsedAir();
        }

        public override string ValueStr(MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var value = Value(mineSection);

            // E.g. a stored 0.376 shows as "38". A section that was never calculated shows "0",
            // because a missing field reads as zero and Value is never null here.
            return value == null ? "" : (Math.Round(value.Value * 100)).ToString();
        }

        protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var ribsCount = IoC.Scene.Ribs().Count();

            // Same settings as the recirculation calculation except for the property type:
            // MaxPathLength is the rib count but at least 100, and Epsilon is 0.001.
            var usedAir = new MineSectionQCalculation(mineSection)
            {
                PropertyType = QProperties.UsedAir,
                MaxPathLength = Math.Max(ribsCount, 100),
                Epsilon = 0.001
            }.Run().CalculatedValue;

            mineSection.SetModelUsedAir(usedAir);

            // Returned as a percentage, while the section stores the fraction.
            return usedAir * 100;
        }
    }
}
