/*
 * Describes milligrams per cubic meter for dust content. Its identity conversions keep the
 * internal value in mg/m3, which is the value the ounce-per-cubic-foot unit converts from.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class DustContentMgPerM3Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => DustContentQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				// The Russian name is returned for any LanguageIsEnglish value other than true.
				if (IoC.LanguageIsEnglish != true)
					return "Миллиграм на метр кубический";
				return "Milligrams per cubic meter";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "мг/м3";
				return "mg/m3";
			}
		}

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
		/// Shows whole numbers but stores two decimals, so stored values keep more detail than the
		/// display.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue) => internalValue;

		public double InternalValue(double displayValue) => displayValue;

		public static readonly Guid IdValue = new Guid("0c9d02e2-7207-432a-ac9b-dd044d140cba");
	}
}
