/*
 * Describes a cubic-feet-per-hour display unit for acetylene consumption, offered only in the
 * imperial system. Stored values are in cubic meters per hour, the scale of the identity m3/h
 * unit. Both directions go through the shared volume conversion helpers. The per-hour part needs
 * no factor because it is the same on both sides.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class AcetyleneConsumptionFt3PerHourUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("0b41e9a3-0b3c-437c-9c72-3221fd336647");

		public Guid Id => IdValue;
		public Guid QuantityId => AcetyleneConsumptionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per hour" : "Фут кубический в час";
		public string UnitStr => IoC.LanguageIsEnglish ? "ft3/h" : "фт3/ч";
		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 2,
			DigitsAfterCommaForStorage = 3,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			return Conversions.FromM3ToFt3(internalValue);
		}

		public double InternalValue(double displayValue)
		{
			return Conversions.FromFt3ToM3(displayValue);
		}
	}
}
