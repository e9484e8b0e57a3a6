/*
 * Describes the millimeter display unit for abrasive wheel diameter, offered in the standard and
 * post-Soviet systems. Both conversions return their argument unchanged, so the stored value is
 * itself in millimeters. The inch unit of the same quantity scales from this base.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class AbrasiveWheelDMmUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("bfd66ca8-fd8c-415a-a8dc-eb07be1eb88d");

		public Guid Id => IdValue;
		public Guid QuantityId => AbrasiveWheelDQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Millimeter" : "Миллиметр";
		public string UnitStr => IoC.LanguageIsEnglish ? "mm" : "мм";
		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Whole millimeters are shown, while one decimal place is kept in storage.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 1,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}
}
