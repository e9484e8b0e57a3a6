/*
 * Meter unit for fan diameter, offered in the standard and post-Soviet systems. Both conversions
 * are identity because the stored value is already in meters. FanDiameterFootUnit converts to that
 * same base.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class FanDiameterMeterUnit : IPhysicalQuantityUnit
	{
		static public readonly Guid IdValue = new Guid("7E9EE65B-E0D6-41AA-B65B-9FDFF1FEC068");
		public Guid Id => IdValue;

		public Guid QuantityId => FanDiameterQuantity.IdValue;

		public string DisplayName => IoC.LanguageIsEnglish ? "Meter" : "Метр";

		public string UnitStr => IoC.LanguageIsEnglish ? "m" : "м";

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
			DigitsAfterCommaForDisplay = 1,
			DigitsAfterCommaForStorage = 3,
			GroupDigits = true
		};

		/// <summary>
		/// Display and stored values are equal; only formatting differs, with one decimal shown and
		/// three kept for storage.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;
	}
}
