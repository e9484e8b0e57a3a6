/*
 * Describes the ampere-hour unit of battery capacity, listed in the standard, post-Soviet and
 * imperial systems alike. Its conversions return their argument unchanged, so stored capacity is
 * in ampere-hours. The coulomb unit scales from this value by 3600.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class BatteryCapacityAmpereHourUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("a4c2f52b-a77a-458b-8f0d-5411bd24b3a2");

		public Guid Id => IdValue;
		public Guid QuantityId => BatteryCapacityQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Ampere-hour" : "Ампер-час";
		public string UnitStr => IoC.LanguageIsEnglish ? "Ah" : "Ач";
		/// <summary>
		/// Higher than the coulomb unit's priority index of 0, for the same quantity and the same
		/// systems.
		/// </summary>
		public double PriorityIndex => 1;
		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Whole ampere-hours on screen, two decimals in storage.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}
}
