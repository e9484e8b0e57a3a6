/*
 * Describes cubic meters for engine cylinder volume. Its identity conversions make it the internal
 * unit that the liter, cubic centimeter and cubic inch units convert from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class VolumeOfCylindersM3Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => VolumeOfCylindersQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Кубический метр";
				return "Cubic meter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "м3";
				return "m3";
			}
		}

		/// <summary>
		/// PriorityIndex 0 is below the liter unit's 2 and the 1 used by the cubic centimeter and
		/// cubic inch units.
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
		/// Four displayed decimals let a volume such as 0.0016 m3 show as written instead of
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

		public static readonly Guid IdValue = new Guid("f113ca49-c187-49c0-818d-cc269f969d66");
	}
}
