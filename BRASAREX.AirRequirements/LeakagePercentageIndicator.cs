/*
 * Reports the leakage of each mine section as a percentage, derived from the leakage coefficient
 * of MineSectionCalculation. It is recomputed on the mine-section-properties event, and a
 * user-defined minimum Q yields zero.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class LeakagePercentageIndicator : MineSectionQuantityIndicator
	{
		public static readonly Guid IdValue =
			new Guid("2D3EC4EF-4F23-4085-805D-6B10712EC0E6");

        public static readonly Guid MineSectionPropsChangedEventId =
            new Guid("E1D953B7-F939-42DD-B951-438EFA665157");

        public override Guid Id
		{
			get
			{
				return IdValue;
			}
        }

        public override IEnumerable<Guid> RecalculationEventIds
        {
            get
            {
                yield return MineSectionPropsChangedEventId;
            }
        }

		public override string DisplayName
		{
			get
			{
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Утечки (%)";
                }
                return "Leakages (%)";
            }
		}

		public override string ColumnHeader
		{
			get
			{
                if (IoC.LanguageIsEnglish == false)
                {
                    return "Утеч. %";
                }
                return "Leaks %";
            }
		}

		public override double OrderIndex => 1.07;

        protected override Guid Quantityid => AirQQuantity.IdValue;

        public override bool IsApplicable
            => IoC.MineSections.HasDisplayModeEnabled(DisplayLeakagePercentageMode.IdValue);
        
        protected override double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException("mineSection");
			}

			// A user-defined minimum Q short-circuits to 0%, and no calculation runs.
			if (MineSectionProps.MinQIsUserDefined(mineSection))
				return 0.0;

			var calc = new MineSectionCalculation();
			// Calculate runs on calc before LeakageCoefficient is read from that same instance.
			// Only the coefficient is used, not the returned consumption.
			calc.Calculate(mineSection, false);

			// A coefficient of 1 gives 0%, and the excess over 1 becomes a percentage. Example:
			// 1.15 gives (1.15 − 1) × 100 = 15.
			return (calc.LeakageCoefficient - 1) * 100;
        }
	}
}
