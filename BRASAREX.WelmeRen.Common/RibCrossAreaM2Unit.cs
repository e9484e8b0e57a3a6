/*
 * Describes the square-metre unit of the cross-section area quantity, listed under the post-Soviet
 * and standard systems. Both conversions return their argument unchanged, so a stored 12.5 shows
 * as 12.5; RibCrossAreaFt2Unit reads the same stored figure through Conversions.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibCrossAreaM2Unit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d16d4236-b7d5-4447-b419-ebec8978843d");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return RibCrossAreaQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Square meter" : "Метр квадратный"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get
            {
                // A null IoC.Language gives an empty symbol, and LanguageIsEnglish is not read at
                // all in that case.
                if (IoC.Language == null)
                {
                    return "";
                }
                // With a language set, English gives m2 and any other language gives the Cyrillic
                // symbol.
                return IoC.LanguageIsEnglish ? "m2" : "м2";
            }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, like the square-foot unit.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            {
                // Post-Soviet first, then standard, yielded again on each enumeration.
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Two decimals are shown and three are stored: two more on screen and one more in
                // storage than the square-foot unit keeps.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 2, 
                    DigitsAfterCommaForStorage = 3, 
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
