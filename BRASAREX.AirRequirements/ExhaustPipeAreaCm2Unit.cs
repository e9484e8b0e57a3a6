/*
 * Describes square centimeters for exhaust pipe area. It scales the internal square-meter value by
 * 10000, which is 100 cm per meter squared, and belongs to the standard and post-Soviet systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ExhaustPipeAreaCm2Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => ExhaustPipeAreaQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Квадратный сантиметр";
				return "Square centimeter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "см2";
				return "cm2";
			}
		}

		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Built fresh on each read, with two decimals shown and four stored.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 2,
			DigitsAfterCommaForStorage = 4,
			GroupDigits = true
		};

		/// <summary>
		/// An internal 0.005 m2 shows as 50 cm2, and InternalValue divides by 10000 for the
		/// reverse.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue * 10000;

		public double InternalValue(double displayValue) => displayValue / 10000;

		public static readonly Guid IdValue = new Guid("cdab98f5-2ffc-4025-a59c-ad58ad54fde8");
	}
}
