/*
 * Describes the foot unit of the airway-length quantity, listed only under the imperial system.
 * DisplayValue divides the stored number by Conversions.MetersPerFoot and InternalValue multiplies
 * by it, so stored lengths share one scale with RibLengthMeterUnit's identity conversion, and the
 * kilometre and mile units read that same number.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibLengthFootUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("a46827cb-a6c5-40ab-8ecf-fd7bf5875ecd");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Uses the same RibLengthQuantity Guid as the metre, kilometre and mile units.
            get { return RibLengthQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ?  "Foot" : "Фут"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            // The name and symbol are picked from IoC.LanguageIsEnglish on each read.
            get { return IoC.LanguageIsEnglish ?  "ft" : "фт"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, where the mile unit returns 0.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            { 
                // Imperial only, alongside the mile unit.
                yield return ImperialSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Whole feet are shown and two decimals are stored, with digit grouping on; a new
                // object is built on each read.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 0, 
                    DigitsAfterCommaForStorage = 2, 
                    GroupDigits = true
                }; 
            }
        }

        /// <inheritdoc/>
        public double DisplayValue(double internalValue)
        {
            // Пересчет значения из условного внутреннего формата в отображаемый формат.
            return internalValue / Conversions.MetersPerFoot;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue * Conversions.MetersPerFoot;
        }
    }
}
