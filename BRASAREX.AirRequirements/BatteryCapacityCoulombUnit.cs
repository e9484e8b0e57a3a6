/*
 * Describes the coulomb unit of battery capacity for all three systems of units. Capacity is
 * stored in ampere-hours. One ampere-hour is 3600 coulombs, since an ampere flowing for one second
 * carries one coulomb.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class BatteryCapacityCoulombUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("d97bceb7-5d61-4247-9026-ad9eaf7c3d07");

		public Guid Id => IdValue;
		public Guid QuantityId => BatteryCapacityQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Coulomb" : "Кулон";
		public string UnitStr => IoC.LanguageIsEnglish ? "C" : "Кл";
		public double PriorityIndex => 0;
		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 0,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			// For example, 2 stored ampere-hours are shown as 7200 C.
			return internalValue * 3600;
		}

		public double InternalValue(double displayValue)
		{
			// Entering 7200 C stores 2 Ah; this unit's formatting asks for no decimals in storage.
			return displayValue / 3600;
		}
	}
}
