/*
 * Describes the foot unit of the cross-section perimeter quantity, listed only under the imperial
 * system. DisplayValue divides the stored number by Conversions.MetersPerFoot and InternalValue
 * multiplies by it, so it reads the same stored figure that RibPerimeterMeterUnit shows unchanged.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibPerimeterFootUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d7b75c37-47e5-4bf2-8447-55a3e4fab727");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Uses the same RibPerimeterQuantity Guid as the metre perimeter unit.
            get { return RibPerimeterQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            // The name and symbol are chosen from IoC.LanguageIsEnglish on every get.
            get { return IoC.LanguageIsEnglish ?  "Foot" : "Фут"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ?  "ft" : "фт"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, as the metre perimeter unit does.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            { 
                // Imperial only; the metre unit covers the standard and post-Soviet systems.
                yield return ImperialSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // One decimal is shown and three are stored, the same as the metre perimeter unit
                // and more than the length foot unit's zero and two.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 1, 
                    DigitsAfterCommaForStorage = 3, 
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
