/*
 * Converts stored air density to and from pounds per cubic foot for the Imperial system. Both
 * directions go through the shared Conversions helpers, so they stay inverse only as far as those
 * helpers invert each other.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirDensityLbPerFt3Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("926a0650-68e8-41a3-897a-6d5df9247eed");

        public Guid Id => IdValue;

        public Guid QuantityId => AirDensityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Pound per cubic foot" : "Фунт на фут кубический";
        public string UnitStr => "lb/ft3";

        public double PriorityIndex => 1;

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
                // A new formatting object is built on every read, so a caller may change it
                // without affecting other callers.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 4,
                    DigitsAfterCommaForStorage = 5,
                    MaxNonZeroDigitsAfterComma = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Converts the mass to pounds, then divides by the number of cubic feet in one cubic
            // metre, turning a per-cubic-metre figure into a per-cubic-foot one.
            return Conversions.FromKgToPounds(internalValue) * (1.0 / Conversions.FromM3ToFt3(1));
        }
        public double InternalValue(double displayValue)
        {
            return Conversions.FromPoundsToKgs(displayValue) * (1.0 / Conversions.FromFt3ToM3(1));
        }
    }
}
