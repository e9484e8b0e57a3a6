/*
 * Describes the foot unit of the elevation quantity, offered only under the imperial system.
 * DisplayValue goes through Conversions.FromMetersToFeet and InternalValue through
 * Conversions.FromFeetToMeters, so stored elevations share one scale with ElevationMeterUnit,
 * whose conversions return the value unchanged.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class ElevationFootUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("4c1b0e57-c797-4c7e-be87-8485a1182c9f");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Shares the same quantity Guid as ElevationMeterUnit.
            get { return ElevationQuantity.IdValue; }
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
            get { return IoC.LanguageIsEnglish ?  "ft" : "фт"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, the same index as the metre elevation unit.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            { 
                // A single yield, so this unit appears under the imperial system only.
                yield return ImperialSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Zero decimals are shown and two are stored, with GroupDigits left at its
                // default; a new object comes back on each read.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 0, 
                    DigitsAfterCommaForStorage = 2
                }; 
            }
        }

        /// <inheritdoc/>
        public double DisplayValue(double internalValue)
        {
            // Пересчет значения из условного внутреннего формата в отображаемый формат.
            return Conversions.FromMetersToFeet(internalValue);
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return Conversions.FromFeetToMeters(displayValue);
        }
    }
}
