/*
 * Identifies the air/rock specific heat quantity by a fixed Guid, which both specific heat units
 * return as their QuantityId to attach themselves to it; the display name follows the UI language
 * on each read.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Удельная теплоемкость воздуха/породы
    internal class AirHeatCapacityQuantity : IPhysicalQuantity
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{8D675EBD-1CAB-4d10-99AC-57AADCB57D68}");
        
        
        // IPhysicalQuantity implementation
        
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Air/rock specific heat" : "Удельная теплоемкость воздуха/породы";
    }
}
