/*
 * Describes the square meter unit of the wall area quantity. Its conversions return the input, so
 * the stored area is the figure shown here, and the square foot unit converts from that same
 * number.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RibWallAreaM2Unit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("e6fb0c02-2ca1-485e-860a-85e751b2c66d");

        public double DisplayValue(double internalValue) => internalValue;
        public double InternalValue(double displayValue) => displayValue;

        public Guid Id => IdValue;

        public Guid QuantityId => RibWallAreaQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Square meter" : "Метр квадратный";

        /// <summary>
        /// Both the name and the symbol are read from IoC.LanguageIsEnglish on every access, so a
        /// language switch takes effect at the next read.
        /// </summary>
        public string UnitStr => IoC.LanguageIsEnglish ? "m2" : "м2";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 1, GroupDigits = true };
    }
}
