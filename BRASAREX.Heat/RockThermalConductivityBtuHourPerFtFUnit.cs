/*
 * Describes an imperial unit of the rock thermal conductivity quantity. DisplayValue divides the
 * stored value by 1.730734665 and InternalValue multiplies by it, so the figure the watt-based
 * unit shows is scaled down here.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RockThermalConductivityBtuHourPerFtFUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("43189021-7118-4c53-b6e3-b114eed102e6");

        // См. Атлас Шахтная вентиляция, стр. 275
        public double DisplayValue(double internalValue) => internalValue / 1.730734665;
        /// <summary>
        /// For example, entering 2 stores 3.46146933, and DisplayValue divides that back to 2.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue * 1.730734665;

        public Guid Id => IdValue;

        public Guid QuantityId => RockThermalConductivityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "British thermal units per hour, foot, degree Fahrenheit" : "Термическая единица в час на фут Фаренгейт";

        public string UnitStr => "Btu/h.ft.F";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Four decimals are shown and six stored, more than the two and four used by the other
        /// units of this quantity.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 4, DigitsAfterCommaForStorage = 6 };
    }
}
