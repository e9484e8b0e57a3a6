/*
 * Shows airflow deviation as a percentage in all three unit systems. Deviations are stored as
 * fractions and shown multiplied by a hundred.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class AirQDeviationPercentUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("4d2930c8-2ea0-4e43-b112-9edaa36f2d06");

        public Guid Id => IdValue;

        public Guid QuantityId => AirQDeviationQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";
        public string UnitStr => "%";

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Yielded for each of the three systems named here, lazily and in this order.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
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
                    DigitsAfterCommaForStorage = 2
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // A stored 0.15 is shown as 15 %. The relative humidity unit, by contrast, passes its
            // value through unchanged.
            return internalValue * 100;
        }
        public double InternalValue(double displayValue)
        {
            return displayValue / 100;
        }
    }
}
