/*
 * Describes the percentage unit of a conveyor's share in heat emission, offered in all three
 * systems of units. The share is held internally as a fraction, and the unit scales it by 100 for
 * display and back again for storage.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Процент
    internal class ConveyorHeatSharePercentUnit : IPhysicalQuantityUnit
    {
        // Константы 
        
        public static readonly Guid IdValue = new Guid("{D2D9931C-E5F6-46AC-8A24-C2A91CAF328C}");
        
        
        // IPhysicalQuantityUnit implementation
        
        public Guid Id => IdValue;

        public Guid QuantityId => ConveyorHeatShareQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";

        public string UnitStr => "%";
        
        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting 
        {
            DigitsAfterCommaForDisplay = 0,
            DigitsAfterCommaForStorage = 2,
            GroupDigits = true
        };

        /// <summary>
        /// Example: an internal share of 0.35 displays as 35.
        /// </summary>
        public double DisplayValue(double internalValue) => internalValue * 100;

        /// <summary>
        /// Example: an entered 12.5 is stored as 0.125, so storage keeps fractions while the user
        /// always types percentages.
        /// </summary>
        public double InternalValue(double displayValue) => displayValue / 100;
    }
}
