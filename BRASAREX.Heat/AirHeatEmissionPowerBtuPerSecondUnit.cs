/*
 * Gives heat source power in British thermal units per second. DisplayValue multiplies a stored
 * value by 0.9478 and InternalValue divides by it. The other members report the identifier,
 * localized name, imperial membership and formatting.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    public class AirHeatEmissionPowerBtuPerSecondUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("70fb48a3-bf87-41d3-b36e-39d5140bd315");

        // Конвертация единиц СИ с коэффициентом
        public double DisplayValue(double internalValue) => internalValue * 0.9478;
        /// <summary>
        /// This is the exact inverse of DisplayValue: a stored 10 shows as 9.478, and entering
        /// 9.478 stores 10 again, apart from floating-point rounding.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue / 0.9478;

        public Guid Id => IdValue;

        public Guid QuantityId => AirHeatEmissionPowerQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "British thermal units per second" : "Термическая единица в секунду";

        public string UnitStr => "Btu/s";

        /// <summary>
        /// This differs from the per-minute unit of this quantity, which returns 0.
        /// </summary>
        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true };
    }
}
