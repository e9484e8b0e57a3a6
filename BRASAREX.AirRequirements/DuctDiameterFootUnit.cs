/*
 * Describes a foot display unit for duct diameter, offered only in the imperial system. Stored
 * diameters are in meters. DisplayValue divides by the shared meters-per-foot constant and
 * InternalValue multiplies by it. Each conversion therefore undoes the other, up to floating-point
 * rounding.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class DuctDiameterFootUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("7bc968d8-0962-414e-8fdc-1a3376880f75");

		public Guid Id => IdValue;
		public Guid QuantityId => DuctDiameterQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Foot" : "Фут";
		public string UnitStr => IoC.LanguageIsEnglish ? "ft" : "фт";
		public double PriorityIndex => 0;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// One decimal is shown for feet, while three are kept in storage.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 1,
			DigitsAfterCommaForStorage = 3,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			return internalValue / Conversions.MetersPerFoot;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * Conversions.MetersPerFoot;
		}
	}
}
