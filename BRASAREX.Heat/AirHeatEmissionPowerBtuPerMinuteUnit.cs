/*
 * Describes a minute-based British thermal unit for heat source power. DisplayValue scales a
 * stored value by 0.9478 and then by 60, and InternalValue undoes both steps. The remaining
 * members tie the unit to AirHeatEmissionPowerQuantity, list it only under the imperial system and
 * give its formatting.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    public class AirHeatEmissionPowerBtuPerMinuteUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("e6c503f5-5c76-4ed5-b030-63ff2ecc0b44");

        // Конвертация единиц СИ с коэффициентом
        public double DisplayValue(double internalValue) => internalValue * 0.9478 * 60;
        /// <summary>
        /// This divides in the reverse order of DisplayValue: a stored 10 shows as 10 * 0.9478 * 60
        /// = 568.68, and 568.68 / 0.9478 / 60 gives back 10.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue / 0.9478 / 60;

        public Guid Id => IdValue;

        public Guid QuantityId => AirHeatEmissionPowerQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "British thermal units per minute" : "Термическая единица в минуту";

        public string UnitStr => "Btu/min";

        /// <summary>
        /// This is 0 here, while the per-second unit of the same quantity returns 1.
        /// </summary>
        public double PriorityIndex => 0; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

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
