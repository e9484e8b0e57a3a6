/*
 * Describes the kilograms-per-cubic-metre unit of the friction-factor quantity, listed only under
 * the standard system. Its conversions are identity, so this unit shows the stored scale as it is;
 * RibFrictionFactorKgPerM4S2Unit divides stored values by Conversions.G, and
 * RibFrictionFactorLbfMin2PerFt4Unit multiplies them by 5389.80.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibFrictionFactorKgPerM3Unit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("5dc6c247-7ad0-4341-9cc6-b9fe52c5c3b6");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Shares the same quantity Guid as the other two friction-factor units.
            get { return RibFrictionFactorQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Kilograms per cubic meter" : "Килограмм на метр кубический"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            // The symbol and the name both follow IoC.LanguageIsEnglish, which is read anew on
            // each get.
            get { return IoC.LanguageIsEnglish ? "kg/m3" : "кг/м3"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            // Yields one Guid only, the standard system; the post-Soviet and imperial systems each
            // list one of the other two friction units.
            get { yield return StandardSystemOfUnits.IdValue; }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Six decimals on screen and nine in storage, the same as the kg.s2/m4 unit;
                // GroupDigits is left unset.
                return new PhysicalQuantityUnitFormatting 
                { 
                    DigitsAfterCommaForDisplay =6, 
                    DigitsAfterCommaForStorage = 9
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
