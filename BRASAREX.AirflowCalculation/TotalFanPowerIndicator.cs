/*
 * Sums the power of every fan item across a mine section's ribs. It recalculates on the same
 * ModelQCalculationCompletedEventId value as the volume and useful-power indicators, and it is
 * applicable only while DisplayTotalFanPowerMode is enabled.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
	internal class TotalFanPowerIndicator : MineSectionQuantityIndicator
	{
		public static readonly Guid IdValue = new Guid("db793aca-110c-4a14-bbce-80b2ac96f137");

		public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

		public override Guid Id => IdValue;

		public override IEnumerable<Guid> RecalculationEventIds
		{
			get
			{
				yield return ModelQCalculationCompletedEventId;
			}
		}

		public override string DisplayName => IoC.LanguageIsEnglish ? "Fan power" : "Мощность вентиляторов";

		public override string ColumnHeader => IoC.LanguageIsEnglish ? "Fan W" : "Вент W";

		/// <summary>
		/// Lies between TotalRibLengthIndicator's 1 and TotalFanUsefulPowerIndicator's 2.2.
		/// </summary>
		public override double OrderIndex => 2.1;

		public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayTotalFanPowerMode.IdValue);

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
				// Only items whose template has IsFanProperty enabled count as fans. Other rib
				// items contribute nothing.
				var items = ribs[i].Items.Where(item => item.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty)).ToList();

				for (int j = 0; j < items.Count; ++j)
				{
					// For example, fans rated 50 and 30 on one rib plus 20 on another give 100. No
					// ribs or no fans give 0.
					fanPower += FanProperties.CalculateFanPower(items[j]);
				}
			}

			return fanPower;
		}
	}
}
