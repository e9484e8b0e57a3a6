/*
 * Describes square inches for exhaust pipe area in the imperial system only. Both conversion
 * directions on the internal square-meter value go to Conversions.FromM2ToIn2 and
 * Conversions.FromIn2ToM2.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ExhaustPipeAreaIn2Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => ExhaustPipeAreaQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Квадратный дюйм";
				return "Square inch";
			}
		}

		public string UnitStr
		{
			get
			{
				// Returned for any LanguageIsEnglish value except true, so the Russian
				// abbreviation is the fallback.
				if (IoC.LanguageIsEnglish != true)
					return "д2";
				return "in2";
			}
		}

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
		/// Unlike the duct diameter inch unit, no factor is written here, so changing the factor
		/// means changing the shared Conversions helpers.
		/// </summary>
		public double DisplayValue(double internalValue) => Conversions.FromM2ToIn2(internalValue);

		public double InternalValue(double displayValue) => Conversions.FromIn2ToM2(displayValue);

		public static readonly Guid IdValue = new Guid("b4d5a2a9-dba5-48eb-90cd-9c03e4d98018");
	}
}
