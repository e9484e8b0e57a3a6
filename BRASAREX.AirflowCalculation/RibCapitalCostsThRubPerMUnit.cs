/*
 * Thousands of rubles per meter unit for airway capital costs, in the standard and post-Soviet
 * systems. It scales the rubles-per-meter stored value by 1000 each way.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibCapitalCostsThRubPerMUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("13E749E6-EBA5-47ED-9946-22A56695B790");
		public Guid Id => IdValue;

		public Guid QuantityId => RibCapitalCostsQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Thousands of rubles per meter" : "Тысяч рублей на метр";

		public string UnitStr => IoC.LanguageIsEnglish ? "th.rub/m" : "тыс.руб/м";

		/// <summary>
		/// Set to 0, below the rubles unit's 1 for the same quantity.
		/// </summary>
		public double PriorityIndex => 0;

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
		/// A stored 25000 rubles per meter shows as 25, with no decimals displayed.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / 1000.0;

		public double InternalValue(double displayValue) => displayValue * 1000.0;
	}
}
