/*
 * Describes the meter unit of the radius quantity. Its conversions return the input, so the stored
 * radius is the number shown here, and the foot unit converts from that same stored number.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RibRadiusMeterUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("c61690f2-8207-4312-a50b-c4a0091aab46");

        public double DisplayValue(double internalValue) => internalValue;
        public double InternalValue(double displayValue) => displayValue;

        public Guid Id => IdValue;

        public Guid QuantityId => RibRadiusQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Meter" : "Метр";

        public string UnitStr => IoC.LanguageIsEnglish ? "m" : "м";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                // Listed under both the standard and the post-Soviet system, while the foot unit
                // covers the imperial one.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// One decimal is shown and two are stored, without digit grouping, matching
        /// RibRadiusFootUnit.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 1, DigitsAfterCommaForStorage = 2, GroupDigits = false };
    }
}
