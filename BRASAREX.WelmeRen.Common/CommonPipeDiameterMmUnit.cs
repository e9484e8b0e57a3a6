/*
 * Describes the millimetre unit of the pipe-diameter quantity, linked to
 * CommonPipeDiameterQuantity through QuantityId. DisplayValue multiplies a stored number by 1000
 * and InternalValue divides by 1000.0, so a stored 0.25 shows as 250 and an entered 250 is stored
 * as 0.25.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class CommonPipeDiameterMmUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("4a2c33c8-1275-4060-9ead-0a6a56ac5506");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return CommonPipeDiameterQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            // IoC.LanguageIsEnglish is read on each get, so a language switch shows up on the next
            // read without rebuilding the unit.
            get { return IoC.LanguageIsEnglish ? "Millimeter" : "Миллиметр"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "mm" : "мм"; }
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
                // Lazy iterator: each enumeration yields these two Guids again, in this order.
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // A new object is built per read, so a caller that edits the returned formatting
                // leaves later reads unchanged; one decimal is kept both on screen and in storage.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 1, 
                    DigitsAfterCommaForStorage = 1, 
                    GroupDigits = true
                };
            }
        }

        /// <inheritdoc/>
        public double DisplayValue(double internalValue)
        {
            // Пересчет значения из условного внутреннего формата в отображаемый формат.
            return 1000 * internalValue;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue / 1000.0;
        }
    }
}
