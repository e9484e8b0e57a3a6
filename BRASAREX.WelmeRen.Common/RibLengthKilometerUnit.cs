/*
 * Describes the kilometre unit of the airway-length quantity, listed under the standard and
 * post-Soviet systems. DisplayValue divides the stored number by 1000 and InternalValue multiplies
 * by 1000, so a stored 2500 shows as 2.5 and an entered 2.5 is stored as 2500, the same figure
 * RibLengthMeterUnit shows unchanged.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibLengthKilometerUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("3d5cf658-b1c3-4dab-aa71-c9d98529624c");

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
            // Both strings follow IoC.LanguageIsEnglish, which is read on every get.
            get { return IoC.LanguageIsEnglish ? "Kilometer" : "Километр"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "km" : "км"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 0, lower than the metre unit's 1 for the same quantity; the mile unit also
            // returns 0.
            get { return 0; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            { 
                // Standard first, then post-Soviet; each enumeration replays both.
                yield return StandardSystemOfUnits.IdValue; 
                yield return PostSovietUnionSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Two decimals are shown and four are stored, matching the mile unit; a new object
                // comes back on each read.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 2, 
                    DigitsAfterCommaForStorage = 4, 
                    GroupDigits = true
                }; 
            }
        }

        /// <inheritdoc/>
        public double DisplayValue(double internalValue)
        {
            // Пересчет значения из условного внутреннего формата в отображаемый формат.
            return internalValue / 1000;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue * 1000;
        }
    }
}
