/*
 * Reports the summed real length of all ribs in a mine section. It is shown only while
 * DisplayTotalRibLengthMode is enabled, and its OrderIndex of 1 is the lowest among these
 * indicators.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirflowCalculation
{
	internal class TotalRibLengthIndicator : MineSectionQuantityIndicator
	{
		public static readonly Guid IdValue = new Guid("1b1dc5af-b02c-4219-88ad-b9a95e52a02d");

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Airway lengths" : "Длина выработок";

		public override string ColumnHeader => IoC.LanguageIsEnglish ? "L sum" : "L общ";

		public override double OrderIndex => 1;

		protected override Guid Quantityid => RibLengthQuantity.IdValue;

		public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayTotalRibLengthMode.IdValue);

		protected override double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException(nameof(mineSection));
			}

			// A new token is generated per call and passed to RecalculateInternal.
			return RecalculateInternal(mineSection, Guid.NewGuid());
		}

		protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException(nameof(mineSection));
			}

			double sum = 0;
			var ribs = mineSection.Ribs();
			for (int i = 0; i < ribs.Count; ++i)
			{
				// Uses RealLength, as the volume indicator does. For example, ribs of 120 and 80
				// give 200, and an empty section gives 0.
				sum+= ribs[i].RealLength();
			}
			return sum;
		}
	}
}
