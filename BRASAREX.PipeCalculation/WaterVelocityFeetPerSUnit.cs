/*
 * Defines feet per second as the imperial water velocity unit. The internal value is treated as
 * meters per second, and both rates are per second, so only the length changes. That conversion is
 * handed to the shared Conversions helpers in both directions. Display values keep one digit after
 * the comma, and stored values keep two.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterVelocityFeetPerSUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;
        public Guid QuantityId => WaterVelocityQuantity.IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Feet per second" : "Фут в секунду";
        public string UnitStr => IoC.LanguageIsEnglish ? "ft/s" : "фт/с";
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
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // No time scaling is applied, because the internal rate and the displayed rate are
            // both per second.
            return Conversions.FromMetersToFeet(internalValue);
        }

        public double InternalValue(double displayValue)
        {
            // This mirrors DisplayValue, so a displayed speed converts back to the
            // meters-per-second value it came from.
            return Conversions.FromFeetToMeters(displayValue);
        }

        public static readonly Guid IdValue = new Guid("b3139628-0785-4ee7-838a-a3441abe783a");
    }
}
