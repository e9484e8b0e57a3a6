/*
 * Reports the total rib volume of a mine section by summing cross-section area times real length
 * over its ribs. It recalculates on ModelQCalculationCompletedEventId and is applicable only while
 * DisplayRibsVolumeMode is enabled.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
	internal class RibsVolumeIndicator : MineSectionQuantityIndicator
	{
		public static readonly Guid IdValue = new Guid("4766fcc9-2cc1-4696-8942-f8024368c472");

		public static readonly Guid ModelQCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

		public override Guid Id => IdValue;

		public override IEnumerable<Guid> RecalculationEventIds
		{
			get
			{
				yield return ModelQCalculationCompletedEventId;
			}
		}

		public override string DisplayName => IoC.LanguageIsEnglish ? "Ribs volume" : "Объем выработок";

		public override string ColumnHeader => IoC.LanguageIsEnglish ? "V ribs" : "V выработок";

		public override double OrderIndex => 5;

		public override bool IsApplicable => IoC.MineSections.HasDisplayModeEnabled(DisplayRibsVolumeMode.IdValue);

		protected override Guid Quantityid => RibVolumeQuantity.IdValue;

		protected override double? Value(MineSection mineSection)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException(nameof(mineSection));
			}

			// Delegates to RecalculateInternal with a freshly generated token.
			return RecalculateInternal(mineSection, Guid.NewGuid());
		}

		protected override double RecalculateInternal(MineSection mineSection, Guid tokenId)
		{
			if (mineSection == null)
			{
				throw new ArgumentNullException(nameof(mineSection));
			}

			// For example, ribs of area 10 and length 100 plus area 5 and length 40 give 1000 +
			// 200 = 1200. A section without ribs gives 0.
			return mineSection.Ribs().Sum(rib => RibProperties.CrossSectionArea(rib) * rib.RealLength());
		}
	}
}
