/*
 * Describes cubic centimeters for engine cylinder volume. It multiplies the internal cubic-meter
 * value by a million and belongs to the standard and post-Soviet systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class VolumeOfCylindersCm3Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => VolumeOfCylindersQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Кубический сантиметр";
				return "Cubic centimeter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "см3";
				return "cm3";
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
		/// Whole cubic centimeters are shown and one decimal is stored.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 1,
			GroupDigits = true
		};

		/// <summary>
		/// Two factors of 1000 make 100 cubed, so an internal 0.0016 m3 shows as 1600 cm3.
		/// InternalValue divides twice to return it to cubic meters.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue * 1000 * 1000;

		public double InternalValue(double displayValue) => displayValue / 1000 / 1000;

		public static readonly Guid IdValue = new Guid("b7116b8b-6699-45e0-afc7-202c162589d8");
	}
}
