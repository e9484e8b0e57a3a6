/*
 * Describes the mile unit of the airway-length quantity, listed only under the imperial system.
 * DisplayValue divides the stored number by Conversions.MetersPerMile and InternalValue multiplies
 * by it, so it reads the same stored figure as the metre unit, whose conversions are identity, and
 * the foot unit, which uses MetersPerFoot.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibLengthMileUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("417757ad-370e-489b-9111-aed9c9697105");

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
            get { return IoC.LanguageIsEnglish ?  "Mile" : "Миля"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            // The symbol is the same fixed text in both languages, unlike DisplayName, which
            // checks IoC.LanguageIsEnglish.
            get { return "mile"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 0, matching the kilometre unit, while the foot unit returns 1.
            get { return 0; }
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
                // Two decimals are shown and four are stored, as for kilometres; a new object is
                // built on each read.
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
            return internalValue / Conversions.MetersPerMile;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue * Conversions.MetersPerMile;
        }
    }
}
