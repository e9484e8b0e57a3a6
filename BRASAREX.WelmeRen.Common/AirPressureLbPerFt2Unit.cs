/*
 * Shows air pressure in pounds-force per square foot for the Imperial system. It is built like the
 * psi unit but divides by square feet instead of square inches.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureLbPerFt2Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("fefc36a5-fc3c-4616-807e-bd9af6b1ad8c");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Pound-force per square foot" : "Фунт-сила на квадратный фут";
        public string UnitStr => "psf";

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
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 3
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // The divisor is the number of square feet in one square metre, found by converting 1,
            // so a per-square-metre figure becomes a per-square-foot one.
            return Conversions.FromKgToPounds(internalValue) * (1.0 / Conversions.FromM2ToFt2(1));
        }
        public double InternalValue(double displayValue)
        {
            // Reverses the step: pounds back to kilograms, then divided by the square metres in
            // one square foot.
            return Conversions.FromPoundsToKgs(displayValue) * (1.0 / Conversions.FromFt2ToM2(1));
        }
    }
}
