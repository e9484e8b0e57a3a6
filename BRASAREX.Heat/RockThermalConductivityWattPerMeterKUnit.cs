/*
 * Describes the watt-based unit of rock thermal conductivity, whose shown value is the stored
 * number itself. The kilocalorie and Btu units of this quantity divide that same stored number by
 * 1.163 and 1.730734665 for their own display.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RockThermalConductivityWattPerMeterKUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("6974d20e-2c5d-4eea-adc4-c5387418e3ac");

        // Конвертация единиц СИ с коэффициентом = 1, не надо ничего пересчитывать
        public double DisplayValue(double internalValue) => internalValue;
        public double InternalValue(double displayValue) => displayValue;

        public Guid Id => IdValue;

        public Guid QuantityId => RockThermalConductivityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Watt per meter, degree Kelvin" : "Ватт на метр Кельвин";

        public string UnitStr => IoC.LanguageIsEnglish ? "W/m.K" : "Вт/м.К";

        /// <summary>
        /// Paired with 0 on the kilocalorie unit, which is listed under the same standard and
        /// post-Soviet systems.
        /// </summary>
        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// A new formatting object is built on each read, so a caller that changes one does not
        /// affect later reads.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 2, DigitsAfterCommaForStorage = 4 };
    }
}
