/*
 * Shows air pressure in pounds-force per square inch for the Imperial system. Its conversions
 * treat the stored value as a mass per square metre and rescale both the mass and the area.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureLbPerIn2Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("4371e6b6-dfe0-436c-8d1d-8407315ff88e");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Pound-force per square inch" : "Фунт-сила на квадратный дюйм";
        public string UnitStr => "psi";

        public double PriorityIndex => 0.9;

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
                // GroupDigits is not set here, so it keeps the formatting type's default.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 5,
                    DigitsAfterCommaForStorage = 8
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Turns the kilogram figure into pounds and divides by the square inches in one square
            // metre, giving pounds per square inch.
            return Conversions.FromKgToPounds(internalValue) * (1.0 / Conversions.FromM2ToIn2(1));
        }
        public double InternalValue(double displayValue)
        {
            return Conversions.FromPoundsToKgs(displayValue) * (1.0 / Conversions.FromIn2ToM2(1));
        }
    }
}
