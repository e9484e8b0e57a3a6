/*
 * Describes the cubic-metres-per-hour unit of the water-flow quantity. DisplayValue multiplies the
 * stored number by 3600 and InternalValue divides by 3600.0, so a stored 0.05 shows as 180 and an
 * entered 180 is stored as 0.05.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class CommonWaterFlowM3PerHourUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0652c4f6-599d-47d1-8c0a-4ca4629c0397");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return CommonWaterFlowQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            // Both the name and the symbol are chosen afresh on every get from
            // IoC.LanguageIsEnglish.
            get { return IoC.LanguageIsEnglish ? "Cubic meters per hour" : "Метр кубический в час"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "m3/h" : "м3/ч"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 2, the same index as the megapascal pressure unit.
            get { return 2; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            {
                // Yields the standard system first, then the post-Soviet one; the diameter unit
                // yields them in the opposite order.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Zero decimals on screen but two in storage; a new instance is returned on every
                // read.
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
            return internalValue * 3600;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue / 3600.0;
        }
    }
}
