/*
 * Watt unit for airway ventilation power cost, offered in the standard and post-Soviet systems.
 * Its identity conversions make watts the stored base that the horsepower unit scales from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibEnergyInputWattUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("88887AB0-7373-4121-AD1D-40405172C26D");
		public Guid Id => IdValue;

		public Guid QuantityId => RibEnergyInputQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Watt" : "Ватт";

		public string UnitStr => IoC.LanguageIsEnglish ? "W" : "Вт";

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

		/// <summary>
		/// No scaling: whole watts are displayed and two decimals are kept for storage.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;
	}
}
