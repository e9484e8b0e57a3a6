/*
 * Describes the kilocalorie per hour, square metre, degree Celsius unit of the heat transfer
 * factor for the standard and post-Soviet unit systems. The internal value is the one the watt per
 * square metre kelvin unit shows unchanged. This unit divides that value by 1.163 for display and
 * multiplies it back on input.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Килокалория в час на метр квадратный градус Цельсия
    /// </summary>
    public class RockHeatTransferFactorKCalPerM2HourCUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("54b42293-d586-49f1-b5ce-0886fbafb662");
        public Guid Id => IdValue;

        public Guid QuantityId => RockHeatTransferFactorQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilocalories per hour, square meter, degree Celsius" : "Килокалория в час на метр квадратный градус Цельсия";

        public string UnitStr => IoC.LanguageIsEnglish ? "kcal/h.m2.C" : "ккал/ч.м2.С";

        /// <summary>
        /// Priority is 0 here, while the watt and Btu units of this quantity use 1.
        /// </summary>
        public double PriorityIndex => 0;
        
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 4,
                DigitsAfterCommaForStorage = 6,
            };
        }

        /// <summary>
        /// Example: internal 11.63 shows as 10, and InternalValue(10) returns 11.63.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue / 1.163;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 1.163;
        }
    }
}
