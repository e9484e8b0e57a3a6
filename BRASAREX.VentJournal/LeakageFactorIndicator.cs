/*
 * Computes each mine section's leakage factor, intake divided by intake minus leakage, by
 * recalculating InputQIndicator and LeaksIndicator with the caller's token. Unlike the other three
 * indicators, it derives from MineSectionIndicatorBase and formats its own value as a plain
 * number. The column is applicable only while DisplayLeakageFactorMode is enabled.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class LeakageFactorIndicator : MineSectionIndicatorBase
    {
        public static readonly Guid IdValue =
          new Guid("5fe5cb70-7d41-4803-a23a-dc8673a4181a");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish 
          ? "Коэффициенты утечек"
          : "Leakage factors";

        public override string ColumnHeader => !IoC.LanguageIsEnglish 
          ? "K утеч"
          : "K leaks";

        public override double OrderIndex => 104;

        public override bool IsApplicable =>
          IoC.MineSections
          .HasDisplayModeEnabled(DisplayLeakageFactorMode.IdValue);

        protected override double? Value(MineSection mineSection)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // Each call uses a fresh token and goes straight to RecalculateInternal.
            var tokenId = Guid.NewGuid();
            return RecalculateInternal(mineSection, tokenId);
        }

        /// <summary>
        /// Shows up to three decimals with no trailing zeros, using the current culture's
        /// separator. For example, 1.25 prints as "1.25" and 4/3 as "1.333". A missing value prints
        /// as an empty string.
        /// </summary>
        public override string ValueStr(MineSection mineSection)
        {
            if(mineSection == null) throw new ArgumentNullException(nameof(mineSection));
            var value = Value(mineSection);
            return value.HasValue ?
                value.Value.ToString("0.###") : "";
        }

        protected override double RecalculateInternal(
            MineSection mineSection, Guid tokenId)
        {
            if (mineSection == null) throw new ArgumentNullException("mineSection");
            // Both nested indicators are new instances given the same token. LeaksIndicator passes
            // that token on again to its own intake and return indicators, so intake is
            // recalculated along two paths under one token.
            var inQIndicator = new InputQIndicator();
            var inQ = inQIndicator.Recalculate(mineSection, tokenId);
            var leaksIndicator = new LeaksIndicator();
            var leaks = leaksIndicator.Recalculate(mineSection, tokenId);
            // Returns 1 when there is no intake, no leakage, or leakage equal to intake (no
            // return flow). Example: inQ 100, leaks 20 gives
            // 100 / 80 = 1.25. Leakage never exceeds intake here, because leaks equal inQ minus
            // outQ and outQ is never negative.
            return inQ > 0 && leaks > 0 && leaks < inQ ? inQ / (inQ - leaks) : 1;
        }
    }
}
