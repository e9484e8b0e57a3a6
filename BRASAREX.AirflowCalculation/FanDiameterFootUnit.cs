/*
 * Expresses fan diameter in feet, offered only in the imperial system. It converts between the
 * stored value and the shown value with Conversions.MetersPerFoot. The stored value is the same
 * one FanDiameterMeterUnit shows unchanged, so storage is in meters.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class FanDiameterFootUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("55F8453C-FA7A-4B5F-BE8E-8DA106F2691B");
		public Guid Id => IdValue;

		public Guid QuantityId => FanDiameterQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Foot" : "Фут";

		public string UnitStr => IoC.LanguageIsEnglish ? "ft" : "фт";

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
			DigitsAfterCommaForDisplay = 1,
			DigitsAfterCommaForStorage = 3,
			GroupDigits = true
		};

		/// <summary>
		/// A stored value of 10 × MetersPerFoot shows as 10.0 ft. InternalValue multiplies back to
		/// the same meters.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / Conversions.MetersPerFoot;

		public double InternalValue(double displayValue) => displayValue * Conversions.MetersPerFoot;
	}
}
