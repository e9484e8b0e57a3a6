/*
 * Describes pounds per hour for electrode consumption. It belongs to the imperial system only and
 * converts the internal kg/h value through the shared Conversions helpers.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ElectrodeConsumptionLbPerHourUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => ElectrodeConsumptionQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Фунт в час";
				return "Pound per hour";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "ф/ч";
				return "lb/h";
			}
		}

		/// <summary>
		/// Shares PriorityIndex 1 with the kilogram per hour unit.
		/// </summary>
		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 2,
			DigitsAfterCommaForStorage = 4,
			GroupDigits = true
		};

		/// <summary>
		/// Display and storage go through two separate Conversions methods, so a round trip returns
		/// the input only as far as those two methods are inverses of each other.
		/// </summary>
		public double DisplayValue(double internalValue) => Conversions.FromKgToPounds(internalValue);

		public double InternalValue(double displayValue) => Conversions.FromPoundsToKgs(displayValue);

		public static readonly Guid IdValue = new Guid("dfbab08c-b76d-47a9-a58a-013035a462d4");
	}
}
