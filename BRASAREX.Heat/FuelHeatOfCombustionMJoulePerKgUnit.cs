/*
 * Describes the megajoule-per-kilogram unit of specific heat of combustion for the standard and
 * post-Soviet systems. As the internal unit of the quantity it converts nothing, while the Btu/lb
 * unit scales to and from its values.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Мегаджоуль на килограмм
    internal class FuelHeatOfCombustionMJoulePerKgUnit : IPhysicalQuantityUnit
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{5CD854E8-9212-4EC1-8D12-6AB28E07BD5D}");
        
        
        // IPhysicalQuantityUnit implementation
        
        public Guid Id => IdValue;

        public Guid QuantityId => FuelHeatOfCombustionQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Megajoules per kilogram" : "Мегаджоуль на килограмм";

        public string UnitStr => IoC.LanguageIsEnglish ? "MJ/kg" : "МДж/кг";
        
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting 
        {
            DigitsAfterCommaForDisplay = 1,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        /// <summary>
        /// Identity conversion, because internal values are already in MJ/kg, the unit the Btu/lb
        /// conversion assumes: a stored 46.4 shows as 46.4.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue;

        public double InternalValue(double displayValue) => displayValue;
    }
}
