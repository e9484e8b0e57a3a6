/*
 * Describes kilograms per hour for electrode consumption. Its identity conversions make it the
 * internal unit, which the gram and pound per hour units convert from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ElectrodeConsumptionKgPerHourUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => ElectrodeConsumptionQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Килограмм в час";
				return "Kilogram per hour";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "кг/ч";
				return "kg/h";
			}
		}

		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				// Yields the standard and post-Soviet system ids lazily, and each enumeration
				// restarts from the first id.
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Stores two more decimals than it shows, as the pound per hour unit does.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 2,
			DigitsAfterCommaForStorage = 4,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;

		public static readonly Guid IdValue = new Guid("1886ed9b-bd42-4d38-b533-f2488c379aec");
	}
}
