/*
 * Describes the Btu-per-pound unit of specific heat of combustion, offered only in the imperial
 * system. It converts internal megajoule-per-kilogram values by one fixed factor in both
 * directions, and it shows one decimal while storing three.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Термическая единица на фунт
    internal class FuelHeatOfCombustionBtuPerLbUnit : IPhysicalQuantityUnit
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{04C1F7B1-8DA3-4b5e-B5C4-3E08EB859772}");
        
        
        // IPhysicalQuantityUnit implementation
        
        public Guid Id => IdValue;

        public Guid QuantityId => FuelHeatOfCombustionQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "British thermal units per pound" : "Термическая единица на фунт";

        public string UnitStr => "Btu/lb";
        
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get { 
                yield return ImperialSystemOfUnits.IdValue; 
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting 
        {
            DigitsAfterCommaForDisplay = 1,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        /// <summary>
        /// The internal value is in MJ/kg. For example, 46.4 MJ/kg ÷ 0.002322175 ≈ 19981.3 Btu/lb.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue / 0.002322175;

        /// <summary>
        /// Multiplies by the factor DisplayValue divides by, so the two are inverse; for example,
        /// an entered 20000 Btu/lb becomes 46.4435 MJ/kg internally.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue * 0.002322175;
    }
}
