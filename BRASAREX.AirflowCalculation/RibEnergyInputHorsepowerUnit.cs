/*
 * Horsepower unit for airway ventilation power cost, offered only in the imperial system. It
 * converts from the watt base used by RibEnergyInputWattUnit with the factor 1.341 per thousand.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibEnergyInputHorsepowerUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("0B380AD3-5705-4C2C-A7E8-F970C5C46860");
		public Guid Id => IdValue;

		public Guid QuantityId => RibEnergyInputQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Horsepower" : "Лошадиная сила";

		/// <summary>
		/// The symbol is the same in both languages, unlike the other unit strings.
		/// </summary>
		public string UnitStr => "hp";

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
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// A stored 1000 W gives 1.341 hp. InternalValue divides by the same factor, so a round
		/// trip returns the input up to floating-point rounding.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / 1000.0 * 1.341;

		public double InternalValue(double displayValue) => displayValue * 1000.0 / 1.341;
	}
}
