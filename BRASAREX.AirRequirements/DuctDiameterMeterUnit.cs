/*
 * Describes the meter unit for duct diameter. Its conversions are identity, which matches the
 * meter-based values that the inch and millimeter units convert to and from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class DuctDiameterMeterUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => DuctDiameterQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Метр";
				return "Meter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "м";
				return "m";
			}
		}

		/// <summary>
		/// PriorityIndex is 0 here and 1 for the inch and millimeter duct diameter units.
		/// </summary>
		public double PriorityIndex => 0;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				// Lists this unit under two unit systems. The iterator yields both ids again each
				// time it is enumerated.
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

		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;

		public static readonly Guid IdValue = new Guid("44ac4b42-6562-42a1-a222-4369e1471eb5");
	}
}
