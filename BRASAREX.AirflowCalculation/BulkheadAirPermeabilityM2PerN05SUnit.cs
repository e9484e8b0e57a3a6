/*
 * Describes how bulkhead air permeability is shown to users. The value is stored internally and
 * displayed as the square root of that stored value divided by Conversions.G. The unit is tied to
 * the permeability quantity through QuantityId and is listed under the standard, post-Soviet and
 * imperial systems. It shows four decimals and stores six.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class BulkheadAirPermeabilityM2PerN05SUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("D2561953-6C47-4D64-B6A6-7171BCF7CD47");
		public Guid Id => IdValue;

		public Guid QuantityId => BulkheadAirPermeabilityQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Square meters per square root of Newton, second" : "Метр квадратный на корень Ньютона секунда";

		public string UnitStr => IoC.LanguageIsEnglish ? "m2/s.N^0.5" : "м2/с.Н^0.5";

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

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		/// <summary>
		/// Inverse of InternalValue: a stored value of 4·G displays as 2. A negative stored value
		/// gives NaN from Math.Sqrt.
		/// </summary>
		public double DisplayValue(double internalValue) => Math.Sqrt(internalValue / Conversions.G);

		/// <summary>
		/// Squares the entry, so a negative display value stores the same as its positive
		/// counterpart.
		/// </summary>
		public double InternalValue(double displayValue) => displayValue * displayValue * Conversions.G;
	}
}
