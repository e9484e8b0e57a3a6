/*
 * Shows air pressure in inches of water column for the Imperial system, using plain arithmetic
 * instead of the Conversions helpers.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirPressureInchWaterColumnUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("6850845b-116c-4191-a8d2-c1af575f4c2f");

        public Guid Id => IdValue;

        public Guid QuantityId => AirPressureQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Inch of water column" : "Дюйм водного столба";
        public string UnitStr => IoC.LanguageIsEnglish ? "in WC" : "д вод ст";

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
                    DigitsAfterCommaForDisplay = 3,
                    DigitsAfterCommaForStorage = 5,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // 0.0254 × 1000 is 25.4, the millimetres in an inch, so a stored 254 shows as 10. This
            // holds if stored pressure is in millimetres of water, as the identity conversion of
            // the millimetre unit implies.
            return internalValue / 0.0254 / 1000;
        }
        public double InternalValue(double displayValue)
        {
            // Multiplies back by the same two factors, which is the exact inverse apart from
            // rounding.
            return displayValue * 0.0254 * 1000;
        }
    }
}
