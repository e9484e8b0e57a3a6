/*
 * Describes the inch unit for duct diameter. It converts between an internal value in meters and
 * the inch count shown on screen, and it belongs to the imperial unit system only.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class DuctDiameterInUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => DuctDiameterQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Дюйм";
				return "Inch";
			}
		}

		public string UnitStr
		{
			get
			{
				// Both language branches return the same abbreviation.
				if (IoC.LanguageIsEnglish != true)
					return "in";
				return "in";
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
			DigitsAfterCommaForDisplay = 1,
			DigitsAfterCommaForStorage = 3,
			GroupDigits = true
		};

		/// <summary>
		/// Divides by 0.0254 meters per inch, so an internal 0.1 m shows as about 3.937 in.
		/// InternalValue reverses this by multiplying by the same factor.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / 0.0254;

		public double InternalValue(double displayValue) => displayValue * 0.0254;

		public static readonly Guid IdValue = new Guid("c4694efa-0574-4961-8e4a-23464731d54d");
	}
}
