/*
 * Describes the metres-per-second unit of the water-velocity quantity. Both conversions return
 * their argument unchanged, so the stored number is exactly what the user sees and types; for
 * example, 1.5 stays 1.5 in both directions.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class CommonWaterVelocityMeterPerSUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("2b545db5-60b0-4a2f-8309-4df556dda547");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return CommonWaterVelocityQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Meters per second" : "Метр в секунду"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "m/s" : "м/с"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, like the diameter unit, while the flow and pressure units return 2.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get 
            {
                // This unit is listed under both the standard and the post-Soviet systems, in that
                // order.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // One decimal is shown and two are stored, so storage keeps one digit more than
                // the screen; a fresh object per read means a caller's edits do not reach other
                // callers.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay = 1, 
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
