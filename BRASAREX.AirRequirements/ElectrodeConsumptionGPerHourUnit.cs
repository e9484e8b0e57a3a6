/*
 * Describes grams per hour for electrode consumption. It multiplies the internal
 * kilograms-per-hour value by 1000 and belongs to the standard and post-Soviet systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class ElectrodeConsumptionGPerHourUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => ElectrodeConsumptionQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Грамм в час";
				return "Gram per hour";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "г/ч";
				return "g/h";
			}
		}

		/// <summary>
		/// PriorityIndex is 2 here, against 1 for the kilogram and pound per hour units of the same
		/// quantity.
		/// </summary>
		public double PriorityIndex => 2;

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
		/// An internal 0.35 kg/h shows as 350 g/h, and InternalValue divides by 1000 to undo it.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue * 1000;

		public double InternalValue(double displayValue) => displayValue / 1000;

		public static readonly Guid IdValue = new Guid("c5249b3a-ca96-41dd-8d0e-64c3b93f58a7");
	}
}
