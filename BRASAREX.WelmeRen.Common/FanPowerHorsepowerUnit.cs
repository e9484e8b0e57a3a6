/*
 * Describes the horsepower unit of fan power for the imperial unit system and converts between it
 * and the internal value, which the kilowatt unit shows unchanged. DisplayValue multiplies by
 * 1.341 and InternalValue divides by the same factor, so the two undo each other up to
 * floating-point rounding.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Лошадиная сила
    /// </summary>
    public class FanPowerHorsepowerUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("c97cb195-a27e-4e5f-be91-ebf5a688e4a5");
        public Guid Id => IdValue;

        public Guid QuantityId => FanPowerQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Horsepower" : "Лошадиная сила";

        public string UnitStr => IoC.LanguageIsEnglish ? "hp" : "лс";

        public double PriorityIndex => 1;
        
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Built anew on each read, so changing the returned object leaves later reads untouched.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 0,
                DigitsAfterCommaForStorage = 2,
                GroupDigits = true
            };
        }

        /// <summary>
        /// Example: internal 10 shows as 13.41 hp, and InternalValue(13.41) returns 10.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue * 1.341;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue / 1.341;
        }
    }
}
