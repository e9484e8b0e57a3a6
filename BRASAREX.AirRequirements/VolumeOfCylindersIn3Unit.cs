/*
 * Describes cubic inches for engine cylinder volume. It belongs to the imperial system only and
 * converts the internal cubic-meter value using the inch length cubed.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class VolumeOfCylindersIn3Unit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => VolumeOfCylindersQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Кубический дюйм";
				return "Cubic inch";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "д3";
				return "in3";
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
			DigitsAfterCommaForDisplay = 3,
			DigitsAfterCommaForStorage = 5,
			GroupDigits = true
		};

		/// <summary>
		/// Dividing three times by 0.0254 divides by about 1.6387e-5 m3 per cubic inch, so 0.0016
		/// m3 shows as about 97.6 in3.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / 0.0254 / 0.0254 / 0.0254;

		public double InternalValue(double displayValue) => displayValue * 0.0254 * 0.0254 * 0.0254;

		public static readonly Guid IdValue = new Guid("282a1403-3f25-4a19-a5db-6bcf4f56cc88");
	}
}
