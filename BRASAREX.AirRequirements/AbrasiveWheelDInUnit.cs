/*
 * Describes an inch display unit for abrasive wheel diameter, offered only in the imperial system.
 * Stored values are in millimeters, the scale of the identity millimeter unit. This unit converts
 * them to inches for display and back for storage.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class AbrasiveWheelDInUnit : IPhysicalQuantityUnit
	{
		public static readonly Guid IdValue = new Guid("2c3a0bbe-b101-4908-90f4-d3f5ecb87227");

		public Guid Id => IdValue;
		public Guid QuantityId => AbrasiveWheelDQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Inch" : "Дюйм";
		public string UnitStr => IoC.LanguageIsEnglish ? "in" : "д";
		public double PriorityIndex => 1;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting()
		{
			DigitsAfterCommaForDisplay = 1,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			// Millimeters to meters, then meters to inches: 254 stored gives 0.254 m, then 10 in.
			return internalValue / 1000 / 0.0254;
		}

		public double InternalValue(double displayValue)
		{
			// Inverse of DisplayValue: 10 in gives 0.254 m, then 254 stored.
			return displayValue * 1000 * 0.0254;
		}
	}
}
