/*
 * Describes the millimeter unit for duct diameter. It scales the meter-based internal value by
 * 1000 and belongs to the standard and post-Soviet unit systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class DuctDiameterMmUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => DuctDiameterQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Миллиметр";
				return "Millimeter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "мм";
				return "mm";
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
		/// A new formatting object is built on every read, so a caller that changes it does not
		/// alter the default. Whole millimeters are both shown and stored.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 0,
			GroupDigits = true
		};

		/// <summary>
		/// An internal 0.25 m becomes 250 mm, and InternalValue divides by 1000 to get back to
		/// meters.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue * 1000;

		public double InternalValue(double displayValue) => displayValue / 1000;

		public static readonly Guid IdValue = new Guid("dec10a5b-22ec-4bcf-832d-d211fa247785");
	}
}
