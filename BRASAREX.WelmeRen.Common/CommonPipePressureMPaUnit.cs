/*
 * Describes the megapascal unit of the pipe-pressure quantity, tied to CommonPipePressureQuantity
 * by QuantityId and listed only under the standard system of units; a stored value is a million
 * times the figure shown.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class CommonPipePressureMPaUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d9082de6-7411-4a22-983a-79fb8a7aba76");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return CommonPipePressureQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Megapascal" : "Мегапаскаль"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "MPa" : "МПа"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            get { return 2; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            {
                // A single yield, so this unit appears under the standard system only, unlike the
                // diameter unit, which also lists the post-Soviet system.
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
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
            // internalValue is a double, so the division stays floating-point despite the integer
            // literal: a stored 2500000 shows as 2.5 and a stored 1500 as 0.0015.
            return internalValue / 1000000;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Inverse of DisplayValue: an entered 2.5 is stored as 2500000, and a round trip
            // returns the input up to floating-point rounding.
            return displayValue * 1000000;
        }
    }
}
