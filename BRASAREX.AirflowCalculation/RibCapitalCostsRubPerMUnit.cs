/*
 * Rubles per meter unit for airway capital costs, offered in the standard and post-Soviet systems.
 * Its conversions are identity, so the stored value is rubles per meter.
 * RibCapitalCostsThRubPerMUnit scales from that same base.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibCapitalCostsRubPerMUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("3E12D54A-DAFD-495B-8053-1C99834A5F30");
		public Guid Id => IdValue;

		public Guid QuantityId => RibCapitalCostsQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Rubles per meter" : "Рублей на метр";

		public string UnitStr => IoC.LanguageIsEnglish ? "rub/m" : "руб/м";

		/// <summary>
		/// Set to 1, while the thousands unit for the same quantity and systems uses 0.
		/// </summary>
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
		/// Values pass through unchanged; whole rubles are shown and two decimals are stored.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;
	}
}
