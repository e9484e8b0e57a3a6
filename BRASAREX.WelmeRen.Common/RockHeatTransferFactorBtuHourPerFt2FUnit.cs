/*
 * Describes the British thermal unit form of the heat transfer factor for the imperial unit
 * system. The internal value is the one the watt per square metre kelvin unit shows unchanged.
 * This unit multiplies that value by a fixed factor for display and divides by the same factor on
 * input.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Термическая единица в час на фут квадратный Фаренгейт
    /// </summary>
    public class RockHeatTransferFactorBtuHourPerFt2FUnit : IPhysicalQuantityUnit
    {
        public readonly static Guid IdValue = new Guid("bbe166b4-de4e-4197-82c8-235f41b728d9");
        public Guid Id => IdValue;

        public Guid QuantityId => RockHeatTransferFactorQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "British thermal units per hour, square foot, degree Fahrenheit" : "Термическая единица в час на фут квадратный Фаренгейт";
        
        public string UnitStr => "Btu/h.ft2.К";

        public double PriorityIndex => 1;
        
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// GroupDigits is not set here, so it keeps whatever default the formatting type gives it.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get => new PhysicalQuantityUnitFormatting()
            {
                DigitsAfterCommaForDisplay = 6,
                DigitsAfterCommaForStorage = 8,
            };
        }

        /// <summary>
        /// Example: internal 10 shows as 1.76110183682, and dividing that by the factor returns 10.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue * 0.176110183682;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue / 0.176110183682;
        }
    }
}
