/*
 * Describes ounces per cubic foot for dust content. It converts the internal mg/m3 value through
 * three divisions and belongs to the imperial system only.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class DustContentOzPerFt3Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => DustContentQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Унция на фут кубический";
				return "Ounces per cubic feet";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "у/фт3";
				return "oz/ft3";
			}
		}

		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Six displayed and eight stored decimals leave room for the small fractions this unit
		/// produces.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 6,
			DigitsAfterCommaForStorage = 8,
			GroupDigits = true
		};

		/// <summary>
		/// Divides by 1000 to go from mg to g, then by 28.349523 grams per ounce, then by the
		/// factor from Conversions.FromM3ToFt3(1). For example, 1000 mg/m3 becomes about 0.0353
		/// before the last division.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / 1000 / 28.349523 / Conversions.FromM3ToFt3(1);

		public double InternalValue(double displayValue) => displayValue * 1000 * 28.349523 * Conversions.FromM3ToFt3(1);

		public static readonly Guid IdValue = new Guid("82c99e0e-a811-4ac7-b6d8-74f88511863b");
	}
}
