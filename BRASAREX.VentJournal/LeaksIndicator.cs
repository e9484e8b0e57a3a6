/*
 * Computes each mine section's leakage as intake quantity minus return quantity, recalculating new
 * InputQIndicator and OutputQIndicator instances with the caller's token. The column is applicable
 * only while DisplayLeaksMode is enabled. LeakageFactorIndicator also builds this indicator to get
 * the leakage for its ratio.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class LeaksIndicator : MineSectionQuantityIndicator
    {
        public static readonly Guid IdValue =
          new Guid("e7532e18-2d87-4e75-bed5-fffe7aefd9d0");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish 
            ? "Утечки"
            : "Leakage";

        public override string ColumnHeader => !IoC.LanguageIsEnglish 
            ? "Утечки"
            : "Leaks";

        public override double OrderIndex => 103;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable =>
          IoC.MineSections
          .HasDisplayModeEnabled(DisplayLeaksMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // A fresh token per call, computed directly rather than through Recalculate.
            var tokenId = Guid.NewGuid();
            return RecalculateInternal(mineSection, tokenId);
        }

        protected override double RecalculateInternal(
            MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // The caller's token is forwarded unchanged to both nested recalculations.
            var inQIndicator = new InputQIndicator();
            var inQ = inQIndicator.Recalculate(mineSection, tokenId);
            var outQIndicator = new OutputQIndicator();
            var outQ = outQIndicator.Recalculate(mineSection, tokenId);
            // Clamps to 0 when return exceeds intake, so leakage is never negative. Example: in
            // 100 and out 80 gives 20, while in 80 and out 100 gives 0.
            return outQ <= inQ ? inQ - outQ : 0;
        }
    }
}
