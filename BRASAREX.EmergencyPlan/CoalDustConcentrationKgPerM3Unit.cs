/*
 * Describes a kilogram-per-cubic-meter unit for the coal dust concentration quantity: its
 * localized names, the unit systems that offer it, its number formatting and the conversion
 * between stored and shown values. The stored value is the same number the percentage unit shows
 * unchanged, and this unit divides that number by 100 for display.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class CoalDustConcentrationKgPerM3Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("c740c0cf-edf2-4c74-88d3-44d502a0d304");

        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public Guid QuantityId
        {
            get
            {
                return CoalDustConcentrationQuantity.IdValue;
            }
        }

        public string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"Kilogram per cubic meter" : @"Килограмм на кубический метр";
            }
        }

        public string UnitStr
        {
            get
            {
                return IoC.LanguageIsEnglish ? @"kg/m3" : @"кг/м3";
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Offered in all three unit systems, as is the percentage unit of the same
                // quantity.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public double PriorityIndex
        {
            get
            {
                return 1.0;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // A new object is built on every get, so a caller that changes it does not alter
                // later results.
                return new PhysicalQuantityUnitFormatting
                {
                    GroupDigits = true,
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                };
            }
        }

        public double DisplayValue(double internalValue)
        {
            // Example: a stored 250 shows as 2.5, and InternalValue below multiplies by 100 to
            // turn 2.5 back into 250.
            return internalValue / 100;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 100;
        }
    }
}
