/*
 * Describes the watt unit of heat source power. DisplayValue multiplies the stored value by 1000
 * and InternalValue divides by 1000, so it shows the kilowatt unit's figure scaled up a
 * thousandfold. It is listed in the standard and post-Soviet systems.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    public class AirHeatEmissionPowerWattUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("e3ec1b4d-063a-40dd-8733-b275742c6fd1");

        // Конвертация единиц СИ с коэффициентом
        public double DisplayValue(double internalValue) => internalValue * 1000;
        /// <summary>
        /// Entering 2500 stores 2.5, which the kilowatt unit shows unchanged and DisplayValue turns
        /// back into 2500.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue / 1000;

        public Guid Id => IdValue;

        public Guid QuantityId => AirHeatEmissionPowerQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Watt" : "Ватт";

        public string UnitStr => IoC.LanguageIsEnglish ? "W" : "Вт";

        /// <summary>
        /// This is 0 here and 1 on the kilowatt unit, which shares both systems with this one.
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

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 0, DigitsAfterCommaForStorage = 2, GroupDigits = true };
    }
}
