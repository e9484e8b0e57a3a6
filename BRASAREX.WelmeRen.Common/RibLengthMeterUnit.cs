/*
 * Describes the metre unit of the airway-length quantity, listed under the post-Soviet and
 * standard systems. Both conversions return their argument unchanged, so a stored 350 shows as
 * 350; the foot, kilometre and mile units derive their figures from this same stored number, and
 * the kilometre unit, for example, shows it as 0.35.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibLengthMeterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("bf2dfeb9-6a0f-445d-b610-6e623dbfa99a");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return RibLengthQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ?  "Meter" : "Метр"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ?  "m" : "м"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, while the kilometre and mile units return 0.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            { 
                // Post-Soviet first, then standard, the reverse of the kilometre unit's order.
                yield return PostSovietUnionSystemOfUnits.IdValue; 
                yield return StandardSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Whole metres are shown and two decimals are stored, like the foot unit; grouping
                // is on, and every read builds a new object.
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
            return internalValue;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue;
        }
    }
}
