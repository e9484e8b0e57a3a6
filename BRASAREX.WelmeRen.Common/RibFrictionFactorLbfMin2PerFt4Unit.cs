/*
 * Describes the lbf.min2/ft4 unit of the friction-factor quantity, listed only under the imperial
 * system. DisplayValue multiplies the stored number by 5389.80 and InternalValue divides by it, so
 * a stored 0.002 shows as 10.7796 and an entered 10.7796 is stored as 0.002.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibFrictionFactorLbfMin2PerFt4Unit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("703e033f-12d1-41df-b77a-e1a6eb6684eb");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            get { return RibFrictionFactorQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Pound-force, square minutes per feet in the fourth degree" : "Фунт-сила минута в квадрате на фут в четвертой"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            // The symbol is fixed text, so no language lookup happens here; only DisplayName
            // depends on IoC.
            get { return "lbf.min2/ft4"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            // Returns 1, as do the other friction units.
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            // One imperial yield, so among the friction units here this is the only one that
            // system lists.
            get { yield return ImperialSystemOfUnits.IdValue; }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Zero decimals are shown and two are stored, against six and nine for the other
                // two friction units.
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
            return internalValue * 5389.80;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue / 5389.80;
        }
    }
}
