/*
 * Describes the square-foot unit of the cross-section area quantity, offered only under the
 * imperial system. DisplayValue hands the stored number to Conversions.FromM2ToFt2 and
 * InternalValue to Conversions.FromFt2ToM2, so it reads the same stored scale as
 * RibCrossAreaM2Unit, whose conversions are identity.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibCrossAreaFt2Unit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("c93a96db-d3b0-48fb-9546-dd42a703e495");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Shares RibCrossAreaQuantity's Guid with RibCrossAreaM2Unit.
            get { return RibCrossAreaQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Square foot" : "Фут квадратный"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            // The symbol is the same in both languages, so IoC is not consulted here, while
            // DisplayName still is.
            get { return "ft2"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, the same as the square-metre unit.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Whole square feet on screen and two decimals in storage, with digit grouping on;
                // a fresh object is returned each time.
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
            return Conversions.FromM2ToFt2(internalValue);
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return Conversions.FromFt2ToM2(displayValue);
        }
    }
}
