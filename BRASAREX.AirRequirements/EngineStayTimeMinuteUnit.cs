/*
 * Describes minutes for engine stay time, converting an internal value in seconds by a factor of
 * 60. Unlike the other units here, it belongs to all three unit systems.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EngineStayTimeMinuteUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => EngineStayTimeQuantity.IdValue;

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Минута";
				return "Minute";
			}
		}

		public string UnitStr
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "мин";
				return "min";
			}
		}

		public double PriorityIndex => 0;

		public IEnumerable<Guid> SystemOfUnitsIds
		{
			get
			{
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return StandardSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}

		/// <summary>
		/// Shows whole minutes but keeps two decimal places for storage.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// An internal 900 s shows as 15 min, and InternalValue multiplies by 60 to get seconds
		/// back.
		/// </summary>
		public double DisplayValue(double internalValue) => internalValue / 60;

		public double InternalValue(double displayValue) => displayValue * 60;

		public static readonly Guid IdValue = new Guid("9a239616-5257-46d5-a020-8c96f943767b");
	}
}
