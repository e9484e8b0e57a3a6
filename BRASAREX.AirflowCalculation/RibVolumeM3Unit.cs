/*
 * Describes the cubic metre unit of the rib volume quantity, used by both the standard and the
 * post-Soviet systems of units. The internal value is already in cubic metres, so both conversions
 * return their argument unchanged.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibVolumeM3Unit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("A3C5E7F9-1B2D-4E6F-8091-A2B3C4D5E6F7");
		public Guid Id => IdValue;

		public Guid QuantityId => RibVolumeQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meter" : "Метр кубический";

		/// <summary>
		/// Only the unit string follows the UI language here; the cubic foot unit uses the same
		/// string in both languages.
		/// </summary>
		public string UnitStr => IoC.LanguageIsEnglish ? "m³" : "м³";

		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;
	}
}
