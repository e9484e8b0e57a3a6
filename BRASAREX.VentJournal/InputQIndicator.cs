/*
 * Supplies the per-section intake air quantity column: the sum of the absolute measured airflow of
 * every intake station of the section. The column is applicable only while DisplayInputQMode is
 * enabled. LeaksIndicator and LeakageFactorIndicator create new instances of it to reuse the same
 * sum in their own results.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class InputQIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue =
          new Guid("7fce8a80-b62f-4877-9f7c-bc569994c961");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? "Входящие расходы"
          : "Intake air quantities";

        public override string ColumnHeader => !IoC.LanguageIsEnglish 
          ? "Q вх"
          : "Q in";

        /// <summary>
        /// Intake, return, leakage and leakage factor use 101 to 104 in that order.
        /// </summary>
        public override double OrderIndex => 101;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable =>
          IoC.MineSections
          .HasDisplayModeEnabled(DisplayInputQMode.IdValue);

        /// <summary>
        /// Each call makes a fresh token and calls RecalculateInternal directly instead of going
        /// through Recalculate.
        /// </summary>
        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            var tokenId = Guid.NewGuid();
            return RecalculateInternal(mineSection, tokenId);
        }

        protected override double RecalculateInternal(
            MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // InStations has already dropped ids that no longer resolve in the scene, so every
            // entry here is a live item.
            var inStations = mineSection.InStations();
            var sum = 0.0;
            for (var i = 0; i < inStations.Count; i++)
            {
                var station = inStations[i];
                // Absolute values keep flow direction from reducing the total, and a station with
                // no computed Q adds 0. Example: stations at -12.5 and 7 give 19.5, and a section
                // with no intake stations gives 0.
                sum += Math.Abs(
                  AirflowProperties.StationProperties.CalculateStationQ(station) ?? 0);
            }
            return sum;
        }
    }
}
