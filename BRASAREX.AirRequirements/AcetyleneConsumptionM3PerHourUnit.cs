/*
 * Describes the cubic-meters-per-hour unit for acetylene consumption, used in the standard and
 * post-Soviet systems. DisplayValue and InternalValue both return their argument, so this unit
 * sets the stored scale that the cubic-feet unit converts from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class AcetyleneConsumptionM3PerHourUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("7db046bd-551e-4482-b89e-de64817a269d");

		public Guid Id => IdValue;
		public Guid QuantityId => AcetyleneConsumptionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per hour" : "Метр кубический в час";
		public string UnitStr => IoC.LanguageIsEnglish ? "m3/h" : "м3/ч";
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
		/// Two decimals are displayed and three are kept in storage, the same formatting as the
		/// cubic-feet unit.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 2,
			DigitsAfterCommaForStorage = 3,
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
