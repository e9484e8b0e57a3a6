/*
 * Describes the square foot unit of the wall area quantity. Both directions are delegated to
 * Conversions.FromM2ToFt2 and Conversions.FromFt2ToM2, and the unit belongs only to the imperial
 * system.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RibWallAreaFt2Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("8e4c4fb5-6e11-42f3-ac50-70743fe51cf4");

        public double DisplayValue(double internalValue) => Conversions.FromM2ToFt2(internalValue);
        public double InternalValue(double displayValue) => Conversions.FromFt2ToM2(displayValue);

        public Guid Id => IdValue;

        public Guid QuantityId => RibWallAreaQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Square foot" : "Фут квадратный";

        /// <summary>
        /// The symbol stays the same in both languages.
        /// </summary>
        public string UnitStr => "ft2";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// No decimals are shown and one is stored, with digit grouping, the same as
        /// RibWallAreaM2Unit.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 1, GroupDigits = true };
    }
}
