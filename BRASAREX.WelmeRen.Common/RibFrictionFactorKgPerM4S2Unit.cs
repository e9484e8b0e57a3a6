/*
 * Describes the kg.s2/m4 unit of the friction-factor quantity, listed only under the post-Soviet
 * system. DisplayValue divides the stored number by Conversions.G and InternalValue multiplies by
 * it, so a figure typed here and read back returns unchanged up to floating-point rounding; the
 * stored scale is the one RibFrictionFactorKgPerM3Unit shows without change.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Collections.Generic;
    
    
    public class RibFrictionFactorKgPerM4S2Unit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Id единицы ФВ.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d4fef6ab-ebbe-4cdd-86a4-fdb54467ef09");

        /// <inheritdoc/>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <inheritdoc/>
        public Guid QuantityId
        {
            // Shares RibFrictionFactorQuantity.IdValue with the kg/m3 and lbf.min2/ft4 units.
            get { return RibFrictionFactorQuantity.IdValue; }
        }

        /// <summary>
        /// Отображаемое имя единицы ФВ.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Kilograms, square seconds per meter in the fourth degree" : "Килограмм секунда в квадрате на метр в четвертой"; }
        }

        /// <inheritdoc/>
        public string UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "kg.s2/m4" : "кг.с2/м4"; }
        }

        /// <inheritdoc/>
        public double PriorityIndex
        {
            get { return 1; }
        }
        
        /// <inheritdoc/>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            // A single post-Soviet yield; the standard and imperial systems use the other friction
            // units.
            get { yield return PostSovietUnionSystemOfUnits.IdValue; }
        }

        /// <inheritdoc/>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get 
            { 
                // Six decimals are shown and nine are stored, with a new object built on every
                // read.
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
            // 1 кг.с2/м4 = 9.80665 кг/м3
            return internalValue / Conversions.G;
        }

        /// <inheritdoc/>
        public double InternalValue(double displayValue)
        {
            // Пересчет значения из отображаемого формата во внутренний формат.
            return displayValue * Conversions.G;
        }
    }
}
