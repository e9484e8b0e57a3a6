/*
 * Shows air quantity in cubic feet per minute for the Imperial system. It works like the kcfpm
 * unit without the division by a thousand.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQFt3PerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("6e723fea-f19a-4d1c-b137-67221ec6ab30");

        public Guid Id => IdValue;

        public Guid QuantityId => AirQQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per minute" : "Фут кубический в минуту";
        public string UnitStr => "cfpm";

        /// <summary>
        /// This is the highest priority of the three Imperial flow units here: cfpm 2, kcfpm 1,
        /// cfps 0.
        /// </summary>
        public double PriorityIndex => 2;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Stored cubic metres per second become cubic feet per second, then a per-minute rate.
            // A display of 1000 cfpm matches 1 kcfpm.
            return Conversions.FromM3ToFt3(internalValue) * 60;
        }
        public double InternalValue(double displayValue)
        {
            // Works in reverse order: cubic feet to cubic metres, then divides by 60 to get a
            // per-second rate.
            return Conversions.FromFt3ToM3(displayValue) / 60;
        }
    }
}
