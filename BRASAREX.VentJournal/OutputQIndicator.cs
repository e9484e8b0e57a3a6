/*
 * Supplies the per-section return air quantity column: the sum of the absolute measured airflow of
 * every return station of the section. It is applicable only while DisplayOutputQMode is enabled.
 * LeaksIndicator builds it to subtract return from intake.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class OutputQIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue =
          new Guid("3894878b-0e4a-486e-937c-d5a71dba7de2");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? "Исходящие расходы"
          : "Return air quantities";

        public override string ColumnHeader => !IoC.LanguageIsEnglish 
          ? "Q исх"
          : "Q out";

        public override double OrderIndex => 102;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable =>
          IoC.MineSections.HasDisplayModeEnabled(DisplayOutputQMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // Fresh token per call, with RecalculateInternal invoked directly.
            var tokenId = Guid.NewGuid();
            return RecalculateInternal(mineSection, tokenId);
        }

        protected override double RecalculateInternal(
            MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // OutStations resolves ids through the scene and omits those that no longer exist.
            var outStations = mineSection.OutStations();
            double sum = 0.0;
            for (var i = 0; i < outStations.Count; i++)
            {
                var station = outStations[i];
                // Absolute values make flow sign irrelevant, and a missing station Q counts as 0.
                // Example: -30 and 45 sum to 75, and no return stations give 0, which makes
                // leakage equal the full intake.
                sum += Math.Abs(
                  AirflowProperties.StationProperties.CalculateStationQ(station) ?? 0);
            }
            return sum;
        }
    }
}
