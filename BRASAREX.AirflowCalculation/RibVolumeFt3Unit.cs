/*
 * Describes the cubic foot unit of the rib volume quantity for the imperial system of units.
 * Values stay stored internally in cubic metres and pass through Conversions only when they are
 * shown or read back.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibVolumeFt3Unit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("B4D6F8A0-2C3E-4F70-91A2-B3C4D5E6F708");
		public Guid Id => IdValue;

		public Guid QuantityId => RibVolumeQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic foot" : "Фут кубический";

		public string UnitStr => "ft³";

		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Each read builds a new formatting object, so changing the returned object does not
		/// affect later reads. Volumes show as whole numbers with grouped digits but are stored to
		/// two decimals.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue) => Conversions.FromM3ToFt3(internalValue);

		public double InternalValue(double displayValue) => Conversions.FromFt3ToM3(displayValue);
	}
}
