/*
 * Describes the joule-per-kilogram-kelvin unit of air/rock specific heat, used in the standard and
 * post-Soviet systems of units. It is the internal unit of the quantity, so both conversions pass
 * values through unchanged, and the Btu/lb.F unit scales to and from these values.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Джоуль на килограмм-Кельвин
    internal class AirHeatCapacityJouleKgPerKelvinUnit : IPhysicalQuantityUnit
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{702A5FD1-5808-48D6-82B1-F6D0D257336B}");
        
        
        // IPhysicalQuantityUnit implementation
        
        public Guid Id => IdValue;

        public Guid QuantityId => AirHeatCapacityQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Joules per kilogram, degree Kelvin" : "Джоуль на килограмм-Кельвин";

        /// <summary>
        /// Unlike the imperial symbol, this label also switches with the UI language and uses
        /// Cyrillic letters in Russian.
        /// </summary>
        public string UnitStr => IoC.LanguageIsEnglish ? "J/kg.K" : "Дж/кг.К";
        
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Typical values such as 1005 show as whole grouped numbers, while storage keeps two
        /// decimals.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting 
        {
            DigitsAfterCommaForDisplay = 0,
            DigitsAfterCommaForStorage = 2,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
    }
}
