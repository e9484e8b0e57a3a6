/*
 * Describes a unit of the air/rock specific heat quantity that is offered only in the imperial
 * system of units. Values are held internally in joules per kilogram-kelvin, which is the identity
 * unit of the same quantity, and this unit converts them by a fixed factor for display.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Термическая единица на фунт-Фаренгейт
    internal class AirHeatCapacityBtuPerLbFUnit : IPhysicalQuantityUnit
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{9C4D3350-6D67-4B4b-B4EE-159E9C9B4C67}");
        
        
        // IPhysicalQuantityUnit implementation
        
        public Guid Id => IdValue;

        public Guid QuantityId => AirHeatCapacityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "British thermal units per pound, degree Fahrenheit" : "Термическая единица на фунт-Фаренгейт";

        public string UnitStr => "Btu/lb.F";
        
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get { 
                yield return ImperialSystemOfUnits.IdValue; 
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting 
        {
            DigitsAfterCommaForDisplay = 5,
            DigitsAfterCommaForStorage = 8
        };

        /// <summary>
        /// Example: an internal 1005 J/kg.K times 0.0002388458 gives about 0.24004 Btu/lb.F, hence
        /// the five display digits.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue * 0.0002388458;

        /// <summary>
        /// Divides by the same factor DisplayValue multiplies by, so the two are inverse apart from
        /// floating-point rounding.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue / 0.0002388458;
    }
}
