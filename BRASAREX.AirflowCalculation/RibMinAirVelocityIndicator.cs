/*
 * Rib indicator for the minimum allowed air velocity, derived from the rib's perimeter and
 * cross-section area. The static RibMinAirVelocity holds the formula, so both Value and
 * AiredRibTemplate's colouring threshold use the same number. It is displayed when its scene mode
 * is on or the rib has this indicator attached.
 */
using System;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibMinAirVelocityIndicator : RibQuantityIndicator
	{
		public readonly Guid IdValue = new Guid("d32aed19-5ac2-44ec-9d83-2ca6834f266a");
		public override Guid Id
		{
			get { return IdValue; }
		}

		public override Guid QuantityId
		{
			get { return AirVelocityQuantity.IdValue; }
		}

		public override string DisplayName
		{
			get 
			{
				if (!IoC.LanguageIsEnglish)
					return "Мин. допустимая скорость воздуха";
				else
					return "Min legal air velocity";
			}
		}

		public override string GroupName
		{
			get { return IoC.Language.Text(CommonUITextModule.VentilationInputDataId); }
		}

		public override double GroupIndex
		{
			get { return 1; }
		}

		public override double OrderIndex
		{
			// An order of 2.56 slots it between input indicators ordered 2 and 3, such as
			// RibResistanceIndicator at 3.
			get { return 2.56; }
		}

		public override string ShortDisplayName
		{
			get { return "Vmin"; }
		}

		public override bool IsDisplayed(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibMinAirVelocityMode.ModeId))
			{
				return true;
			}

			return ObjectWithIndicators.HasIndicator(rib, IdValue);
		}

        /// <summary>
        /// The minimum velocity is 0.1 × perimeter / cross-section area. For example, perimeter 12
        /// and area 9 give 0.1 × 12 / 9 ≈ 0.133.
        /// </summary>
        public static double RibMinAirVelocity(IRib rib )
        {
			// Zero or negative areas yield 0 instead of dividing by zero or giving a negative
			// minimum.
			if (RibProperties.CrossSectionArea(rib) < double.Epsilon)
				return 0;

            return 0.1 * RibProperties.CalculatePerimeter(rib) / RibProperties.CrossSectionArea(rib);
        }

		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}

            return RibMinAirVelocity(rib);
		}
	}
}
