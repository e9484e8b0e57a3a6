/*
 * Describes the metre unit of the elevation quantity, listed under both the standard and the
 * post-Soviet systems. Its conversions return their argument unchanged, so a stored 100 shows as
 * 100 here, while ElevationFootUnit reads the same stored figure through its Conversions calls.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class ElevationMeterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ba77d89c-10a0-4ca8-9ed9-5a429ef27afa");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return ElevationQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            // The name and symbol are picked from IoC.LanguageIsEnglish on every read, so no
            // language is fixed when the unit is created.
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
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            // Iterator: standard first, then post-Soviet, replayed in full on each enumeration.
            get { 
                yield return StandardSystemOfUnits.IdValue; 
                yield return PostSovietUnionSystemOfUnits.IdValue; 
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Zero decimals on screen and two in storage, matching ElevationFootUnit;
                // GroupDigits is not set.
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
