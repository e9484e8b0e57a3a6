/*
 * Describes the kilocalorie unit of rock thermal conductivity for the standard and post-Soviet
 * systems. DisplayValue divides the stored value by 1.163 and InternalValue multiplies by it,
 * while the name and symbol follow IoC.LanguageIsEnglish.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RockThermalConductivityKCalPerHourMeterCUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("fe8bb552-7dbf-4f8a-a7f1-d5f4fee199e7");

        // См. Табл. 20.1 (стр. 389 Атлас Шахтная вентиляция)
        public double DisplayValue(double internalValue) => internalValue / 1.163;
        /// <summary>
        /// Entering 2 stores 2.326, and DisplayValue turns 2.326 back into 2.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue * 1.163;

        public Guid Id => IdValue;

        public Guid QuantityId => RockThermalConductivityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilocalories per hour, meter, degree Celsius" : "Килокалория в час на метр градус Цельсия";

        public string UnitStr => IoC.LanguageIsEnglish ? "kcal/h.m.C" : "ккал/ч.м.C";

        /// <summary>
        /// This is 0 here and 1 on RockThermalConductivityWattPerMeterKUnit, which shares both
        /// systems with this unit.
        /// </summary>
        public double PriorityIndex => 0; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Two decimals are shown and four stored, the same as the watt-based unit.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 4 };
    }
}
