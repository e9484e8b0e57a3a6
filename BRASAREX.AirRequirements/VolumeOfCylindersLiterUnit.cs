/*
 * Describes liters for engine cylinder volume. It multiplies the internal cubic-meter value by
 * 1000 and belongs to the standard and post-Soviet systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class VolumeOfCylindersLiterUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => VolumeOfCylindersQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Литр";
				return "Liter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "л";
				return "l";
			}
		}

		/// <summary>
		/// PriorityIndex is 2 here, 1 for cubic centimeters and cubic inches, and 0 for cubic
		/// meters.
		/// </summary>
		public double PriorityIndex => 2;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 1,
			DigitsAfterCommaForStorage = 3,
			GroupDigits = true
		};

		/// <summary>
		/// An internal 0.0016 m3 shows as 1.6 l, which fits the one displayed decimal.
		/// InternalValue divides by 1000 to reverse it.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue * 1000;

		public double InternalValue(double displayValue) => displayValue / 1000;

		public static readonly Guid IdValue = new Guid("56caba1f-3b61-4693-9edf-f27de6b5aa56");
	}
}
