/*
 * Declares thousands of rubles as a second unit of the capital-costs quantity. It scales the
 * stored ruble value by 1000 both ways and shares the systems of units and formatting of the
 * rubles unit.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemCapitalCostsThRubUnit : IPhysicalQuantityUnit
    {
        public Guid Id => IdValue;

        public Guid QuantityId => RibItemCapitalCostsQuantity.IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Thousands of rubles" : "Тысяч рублей";

        public string UnitStr => IoC.LanguageIsEnglish ? "th.rub" : "тыс.руб";

        /// <summary>
        /// PriorityIndex is 0 here against 1 on the rubles unit of the same quantity.
        /// </summary>
        public double PriorityIndex => 0;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        /// <summary>
        /// Internal values are rubles. For example, 2,500,000 displays as 2500. With no display
        /// decimals, 2,500,400 shows as 2500 although the quotient is 2500.4.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue / 1000;
        }

        /// <summary>
        /// This is the exact inverse of DisplayValue, so an entered 2500 is stored as 2,500,000.
        /// </summary>
        public double InternalValue(double displayValue)
        {
            return displayValue * 1000;
        }

        public static readonly Guid IdValue = new Guid("51e8a30a-698f-45ec-960f-01b817ea837c");
    }
}
