/*
 * Gives a seconds-per-meter unit of the evaporation speed factor. Its conversions return the input
 * unchanged, it is listed under the standard, post-Soviet and imperial systems alike, and its
 * formatting keeps many decimals.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Heat
{
    internal class RibEvaporationFactorESecondPerMeterUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("aa7f2a88-ee3c-499e-a718-a449358963d9");

        public Guid Id => IdValue;

        public Guid QuantityId => RibEvaporationFactorEQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Seconds per meter" : "Секунда на метр";

        public string UnitStr => IoC.LanguageIsEnglish ? "s/m" : "с/м";

        public double PriorityIndex => 1; // При сравнении двух единиц измерения с одинаковыми индексами приоритета преобразуем в эту.

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// This keeps 14 decimals on screen and 15 in storage, so very small factors such as
        /// 0.00000005 are not rounded to zero. GroupDigits is left at the type's default.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting { DigitsAfterCommaForDisplay = 14, DigitsAfterCommaForStorage = 15 };

        public double DisplayValue(double internalValue) => internalValue;
        public double InternalValue(double displayValue) => displayValue;
    }
}
