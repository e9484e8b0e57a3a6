/*
 * Describes square meters for exhaust pipe area. Its identity conversions make it the internal
 * unit that the square centimeter and square inch units convert from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ExhaustPipeAreaM2Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => ExhaustPipeAreaQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Квадратный метр";
				return "Square meter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "м2";
				return "m2";
			}
		}

		/// <summary>
		/// This is the lowest PriorityIndex among the exhaust pipe area units; the square
		/// centimeter and square inch units use 1.
		/// </summary>
		public double PriorityIndex => 0;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Four displayed and six stored decimals let small areas such as 0.005 m2 appear without
		/// rounding.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;

		public static readonly Guid IdValue = new Guid("15667eb7-0e47-484c-b5b8-2f1fe829c798");
	}
}
