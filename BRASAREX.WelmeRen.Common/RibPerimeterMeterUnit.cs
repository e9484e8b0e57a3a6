/*
 * Describes the metre unit of the cross-section perimeter quantity, listed under the standard and
 * post-Soviet systems. Both conversions return their argument unchanged, so a stored 14.2 shows as
 * 14.2; RibPerimeterFootUnit divides that same stored figure by Conversions.MetersPerFoot.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibPerimeterMeterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("9fccf528-5612-4425-be3c-94375415d053");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Links this unit to RibPerimeterQuantity by Guid, the same one the foot perimeter
            // unit returns.
            get { return RibPerimeterQuantity.IdValue; }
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
            // The symbol is picked from IoC.LanguageIsEnglish on every read.
            get { return IoC.LanguageIsEnglish ?  "m" : "м"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            { 
                // Standard first, then post-Soviet; each enumeration yields both again.
                yield return StandardSystemOfUnits.IdValue; 
                yield return PostSovietUnionSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // One decimal is shown and three are stored, with grouping on, matching the foot
                // perimeter unit; a fresh object on each read stops one caller's edits from
                // reaching other callers.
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
