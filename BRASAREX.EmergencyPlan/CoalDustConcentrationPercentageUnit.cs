/*
 * Describes the percentage unit of the coal dust concentration quantity, with its localized name,
 * unit systems, formatting and conversions. Its conversions are the identity, so the stored value
 * is the percentage itself, and the kg/m3 unit scales that same stored number by 100.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class CoalDustConcentrationPercentageUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("ab7545a6-535a-425a-bbce-bba570e7ca97");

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
                return IoC.LanguageIsEnglish ? @"Percentage" : @"Процент";
            }
        }

        public string UnitStr
        {
            get
            {
                // The symbol is the same in both languages, unlike the kg/m3 unit's.
                return @"%";
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public double PriorityIndex
        {
            get
            {
                // Set to 2.0, while the kg/m3 unit of the same quantity uses 1.0.
                return 2.0;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Shows one decimal and stores three, with digit grouping on.
                return new PhysicalQuantityUnitFormatting
                {
                    GroupDigits = true,
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                };
            }
        }

        /// <summary>
        /// Returns the stored value unchanged, so a stored 12.5 shows as 12.5 %.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
}
