/*
 * Sums each fan's power multiplied by its efficiency across a mine section's ribs. It shares
 * FanPowerQuantity with TotalFanPowerIndicator, so both columns use one unit, and it is applicable
 * only while DisplayTotalFanUsefulPowerMode is enabled.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
	internal class TotalFanUsefulPowerIndicator : MineSectionQuantityIndicator
	{
		public static readonly Guid IdValue = new Guid("9a04acdd-07a2-4a41-a182-0e0a6c0e7d8a");

		public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

		public override Guid Id => IdValue;

		public override IEnumerable<Guid> RecalculationEventIds
		{
			get
			{
				yield return ModelQCalculationCompletedEventId;
			}
		}

		public override string DisplayName => IoC.LanguageIsEnglish ? "Useful fan power" : "Полезная мощность вентиляторов";

		public override string ColumnHeader => IoC.LanguageIsEnglish ? "Fan W*" : "Вент W*";

		public override double OrderIndex => 2.2;

		public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayTotalFanUsefulPowerMode.IdValue);

		/// <summary>
		/// Same quantity as total fan power, so the two values can be compared directly.
		/// </summary>
		protected override Guid Quantityid => FanPowerQuantity.IdValue;

		protected override double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException(nameof(mineSection));
			}

			return RecalculateInternal(mineSection, Guid.NewGuid());
		}

		protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException(nameof(mineSection));
			}

			double fanPower = 0;
			IList<IRib> ribs = mineSection.Ribs();
			for (int i = 0; i < ribs.Count; ++i)
			{
				// Fans are selected exactly as in TotalFanPowerIndicator, by the IsFanProperty
				// template flag.
				var items = ribs[i].Items.Where(item => item.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty)).ToList();

				for (int j = 0; j < items.Count; ++j)
				{
					IRibItem fan = items[j];
					// For example, power 100 at efficiency 0.8 adds 80, and a second fan of 50 at
					// 0.6 adds 30, for a total of 110. Sections without fans give 0.
					fanPower += FanProperties.CalculateFanPower(fan) * FanProperties.CalculateFanEfficiency(fan);
				}
			}

			return fanPower;
		}
	}
}
