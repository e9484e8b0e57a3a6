/*
 * Describes the kilowatt unit of heat source power, whose shown value is the stored number itself.
 * It is listed under both the standard and post-Soviet systems, and its name and symbol switch
 * with IoC.LanguageIsEnglish.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    public class AirHeatEmissionPowerKWattUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("ea918870-d7e9-46ca-9ab9-93cdd8b523ed");

        // Конвертация единиц СИ с коэффициентом = 1, не надо ничего пересчитывать
        public double DisplayValue(double internalValue) => internalValue;
        public double InternalValue(double displayValue) => displayValue;

        public Guid Id => IdValue;

        public Guid QuantityId => AirHeatEmissionPowerQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Kilowatt" : "Киловатт";

        /// <summary>
        /// Unlike the Btu units, the symbol is localized too. It is read from IoC.LanguageIsEnglish
        /// on every access, so a language change shows at the next read.
        /// </summary>
        public string UnitStr => IoC.LanguageIsEnglish ? "kW" : "кВт";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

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
