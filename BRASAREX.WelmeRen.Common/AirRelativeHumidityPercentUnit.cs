/*
 * Shows relative humidity as a percentage in all three unit systems, with the display value equal
 * to the stored value.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirRelativeHumidityPercentUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("47ab1d31-be80-4fdc-8885-91d50221b4ee");

        public Guid Id => IdValue;

        public Guid QuantityId => AirRelativeHumidityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";
        public string UnitStr => "%";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Yielded lazily in this order, with the iterator restarting on each enumeration.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Digit grouping is on here, unlike the deviation percent unit.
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
            // There is no scaling. The deviation percent unit multiplies a fraction by 100, but
            // here a stored 65 is shown as 65 %.
            return internalValue;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
